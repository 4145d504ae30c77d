/*
 * Slides Door up by DoorOpenSpeed per second while isDoorOpen is set, deactivating it within 0.5
 * units of a point 4 units above its start, and slides it back down when closed; OpenDoor and
 * CloseDoor flip the flag and play the station door sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Gate : MonoBehaviour {
    public Transform Door;
    public float DoorOpenSpeed = 1;
    public bool isDoorOpen;

    private Vector3 doorOpenedPosition;
    private Vector3 doorsClosedPosition;

    // Use this for initialization
    void Start () {
        doorOpenedPosition = Door.position + new Vector3(0, 4, 0);
        // The closed height comes from this gate's own transform, not from Door, so lowering stops
        // once Door's y is no longer above the gate's y.
        doorsClosedPosition = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
		if (isDoorOpen && Vector3.Distance(Door.transform.position, doorOpenedPosition) > 0.5)
        {
            Door.position = Door.position + new Vector3(0, Time.deltaTime * DoorOpenSpeed, 0);
        }
        else if (!isDoorOpen && Door.transform.position.y - doorsClosedPosition.y > 0)
        {
            Door.position = Door.position - new Vector3(0, Time.deltaTime * DoorOpenSpeed, 0);
        }
        else if (isDoorOpen && Vector3.Distance(Door.transform.position, doorOpenedPosition) <= 0.5)
        {
            // The door vanishes rather than resting open; CloseDoor reactivates it.
            Door.gameObject.SetActive(false);
        }
    }

    public void OpenDoor()
    {
        if (!isDoorOpen)
        {
            Analytics.CustomEvent("DoorOpen", new Dictionary<string, object>{});
            SpaceStationManager.Instance.PlayDoor();
            isDoorOpen = true;
        }
    }

    public void CloseDoor()
    {
        Door.gameObject.SetActive(true);
        SpaceStationManager.Instance.PlayDoor();
        isDoorOpen = false;
    }
}
