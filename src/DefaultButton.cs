/*
 * Acts as a gaze dwell button. OnGazeEnter starts the fill from zero, Update fills the image over
 * LoadTime seconds, and a full fill invokes OnGazeClick.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DefaultButton : MonoBehaviour
{
    public UnityEvent OnGazeClick;
    public Image ButtonLoadingImage;
    public Text ButtonText;
    public float LoadTime = 2.0f;

    private bool isLoading = false;

    // Update is called once per frame
    void Update()
    {
        if (isLoading)
        {
            // With LoadTime 2, each frame adds deltaTime/2, so the fill reaches 1 after about 2
            // seconds of continuous gaze.
            ButtonLoadingImage.fillAmount += Time.deltaTime / LoadTime;
            if (ButtonLoadingImage.fillAmount >= 1)
            {
                OnGazeClick.Invoke();
                // Resetting stops loading, so a further click needs the gaze to leave and enter
                // again.
                OnGazeExit();
            }
        }
    }

    public void OnGazeEnter()
    {
        ButtonLoadingImage.fillAmount = 0f;
        isLoading = true;
    }

    public void OnGazeExit()
    {
        ButtonLoadingImage.fillAmount = 0f;
        isLoading = false;
    }
}
