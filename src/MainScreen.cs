/*
 * Steps through intro messages with gaze-clicked Next and Back buttons; currentState indexes
 * textMessages, and moving one past the last message hides the screen and shows the loading
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScreen : MonoBehaviour
{
    public Text MainText;
    public DefaultButton NextButton;
    public DefaultButton BackButton;
    public GameObject LoadingOverlay;
    public GameObject Screen;

    private int currentState;
    /// <summary>
    /// With this single message, Length is 1, so the first OnNext moves currentState to 1, which
    /// updateState treats as the end.
    /// </summary>
    private string[] textMessages = new string[]
    {
        "Welcome to the Obvabex Space Station\nUse the Joystick to walk around.\n Good luck!"
    };

    // Use this for initialization
    void Start () {
        NextButton.OnGazeClick.AddListener(OnNext);
        BackButton.OnGazeClick.AddListener(OnBack);

        updateState();
    }

    // Update is called once per frame
    void Update () {
    }

    void updateState()
    {
        if(currentState < textMessages.Length)
        {
            MainText.text = textMessages[currentState];
        }

        if (currentState == textMessages.Length)
        {
            Screen.SetActive(false);
            LoadingOverlay.SetActive(true);
        }
    }

    public void OnNext()
    {
        currentState++;

        if (currentState > 0)
            BackButton.gameObject.SetActive(true);

        // Relabels Next to "Start" on the last message; with three messages that happens when
        // currentState reaches 2.
        if (currentState == textMessages.Length - 1)
        {
            NextButton.ButtonText.text = "Start";
        }

        updateState(); 
        SpaceStationManager.Instance.PlayTrigger();
    }

    public void OnBack()
    {
        currentState--;

        if (currentState == 0)
            BackButton.gameObject.SetActive(false);
        else if(currentState == textMessages.Length - 2)
        {
            NextButton.ButtonText.text = "Next";
        }

        updateState();
        SpaceStationManager.Instance.PlayTrigger();
    }
}
