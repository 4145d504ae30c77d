using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingOverlay : MonoBehaviour {
    public RectTransform LoadingImage;
    public float RotationSpeed = 72f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // The spin is scaled by frame time. The default of 72 degrees per second is one full turn
        // every 5 seconds.
        LoadingImage.Rotate(new Vector3(0, 0, RotationSpeed * Time.deltaTime ));
	}
}
