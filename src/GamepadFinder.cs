/*
 * Shows GamepadConnectionCanvas while no joystick is reported and hides it once one appears,
 * polling from a coroutine started in Awake; in the editor the canvas is hidden and no polling
 * runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamepadFinder : MonoBehaviour {
    public GameObject GamepadConnectionCanvas;

    private void Awake()
    {
        if (Application.isEditor)
        {
            GamepadConnectionCanvas.SetActive(false);
            return;
        }

        StartCoroutine(checkForControllers());
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    IEnumerator checkForControllers()
    {
        // The loop never ends: it checks every 3 seconds while connected and every second while
        // not.
        while (true)
        {
            if (Input.GetJoystickNames().Length > 0)
            {
                GamepadConnectionCanvas.SetActive(false);

                yield return new WaitForSeconds(3);
            }
            else
            {
                GamepadConnectionCanvas.SetActive(true);

                yield return new WaitForSeconds(1);
            }
        }
    }
}
