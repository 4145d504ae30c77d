using UnityEngine;
using UnityEngine.UI;

public class HorizontalLoader : MonoBehaviour
{
    public Image LoadingImage;
    public float LoadTime = 2;
    public bool IsActive = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (IsActive == false)
            return;

        // Wraps to empty once full, so the bar loops every LoadTime seconds while IsActive is
        // true.
        if (LoadingImage.fillAmount >= 1.0f)
        {
            LoadingImage.fillAmount = 0;
        }

        LoadingImage.fillAmount += Time.deltaTime / LoadTime;
    }
}
