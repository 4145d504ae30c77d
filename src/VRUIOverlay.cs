using UnityEngine;

public class VRUIOverlay : MonoBehaviour {

    public RectTransform UICanvas;
    private Camera MainCamera, LeftCamera, RightCamera;

	// Use this for initialization
	void Start () {
        // The canvas is sized once here, so later moves of the camera or canvas do not resize it.
        // Width is set equal to height.
        MainCamera = Camera.main;
        LeftCamera = GameObject.Find("Head Left").GetComponent<Camera>();
        RightCamera = GameObject.Find("Head Right").GetComponent<Camera>();

        // Calculates the new height of the UI through the frustum (a cube vertice must be projected through the y axis frustum)
        float cubeHeight = this.getFrustumHeight();

        // Makes the UI follow all frustum through normalized results
        UICanvas.sizeDelta = new Vector2(cubeHeight, cubeHeight);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    // Returns the top frustum camera height (where a cube vertex would be projected)
    private float getFrustumHeight() {
        // Visible height at distance d is 2·d·tan(fov/2), and fieldOfView is vertical. Example: d
        // = 1 at 60° gives about 1.155.
        float distanceFromCamera = Vector3.Distance(this.MainCamera.transform.position, this.UICanvas.transform.position);
        float height = 2.0f * distanceFromCamera * Mathf.Tan(this.MainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        return height;
    }
}
