/*
 * Switches MyText between two inspector-set colours; the colour stays until the other method is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeTextColor : MonoBehaviour
{
    public Color HighlightColor;
    public Color DefaultColor;
    public Text MyText;

    public void HighlightText()
    {
        MyText.color = HighlightColor;
    }

    public void NormalText()
    {
        MyText.color = DefaultColor;
    }
}
