using UnityEngine;

public class DoorsManager : MonoBehaviour {

    public Gate[] Doors;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// door indexes Doors directly. An out-of-range value throws IndexOutOfRangeException.
    /// </summary>
    public void OpenDoor(int door) {
        Doors[door].OpenDoor();
    }

    public void CloseDoor(int door) {
        Doors[door].CloseDoor();
    }
}
