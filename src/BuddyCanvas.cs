/*
 * Forwards its DefaultButton's gaze click through OnButtonClick, so listeners such as Buddy
 * subscribe here instead of on the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BuddyCanvas : MonoBehaviour
{

    public Text BuddyText;
    public DefaultButton BuddyButton;
    public UnityEvent OnButtonClick;

    // Use this for initialization
    void Start()
    {
        // Registered in Start, so the forwarding starts only after this component starts.
        BuddyButton.OnGazeClick.AddListener(onButtonClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetText(string text)
    {
        BuddyText.text = text;
    }

    private void onButtonClick()
    {
        OnButtonClick.Invoke();
    }
}
