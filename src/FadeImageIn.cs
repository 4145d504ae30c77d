using UnityEngine;
using UnityEngine.UI;

public class FadeImageIn : MonoBehaviour {
    public Image FadeImage;
    public float FadingTime = 3;
    private bool isFading;

    // Use this for initialization
    void Start () {
        // Starts fully transparent so that StartFading fades it up to opaque.
        FadeImage.canvasRenderer.SetAlpha(0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void StartFading()
    {
        FadeImage.CrossFadeAlpha(1.0f, FadingTime, false);
    }
}
