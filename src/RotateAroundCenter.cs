using UnityEngine;

public class RotateAroundCenter : MonoBehaviour {

    public Transform Pivot;
    public float RotationSpeed = 500;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Speed is in degrees per second around the pivot's up axis. The default 500 is about 1.4
        // turns per second.
        transform.RotateAround(Pivot.position, Pivot.up, this.RotationSpeed * Time.deltaTime);
	}
}
