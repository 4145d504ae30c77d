using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DebugText : MonoBehaviour {

    /// <summary>
    /// Static so any script can write without a reference. A DebugText must have run Start first,
    /// and with several, the last started receives everything.
    /// </summary>
    private static UnityEngine.UI.Text uiText;

	// Use this for initialization
	void Start () {
        uiText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void SetText(string text) {
        uiText.text = text;
    }

    public static void AppendText(string text) {
        // Every appended text ends with a newline.
        uiText.text = uiText.text + text + "\n";
    }
}
