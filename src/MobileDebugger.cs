/*
 * Shows debug text through a static Instance; a second copy destroys its own game object when it
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileDebugger : MonoBehaviour {
    public Text DebugText;
    public static MobileDebugger Instance = null;

    // Use this for initialization
    void Start () {
        // Instance is set in Start, so code running in earlier Awake calls sees null.
        initInstance();
    }

    void initInstance()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void ShowDebugText(string text)
    {
        this.DebugText.text = text;
    }
}
