/*
 * Fires OnGazeTrigger once a gaze has rested for TriggerTime seconds, counting time only between
 * OnGazeEnter and OnGazeExit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;

public class GazeTrigger : MonoBehaviour {
    public UnityEvent OnGazeTrigger;

    public UnityEvent OnEnterEvent;
    public UnityEvent OnExitEvent;

    public float TriggerTime = 3;

    private bool isLoading;
    private float timerCounter;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (isLoading)
        {
            timerCounter += Time.deltaTime;

            if (timerCounter > TriggerTime)
            {
                Analytics.CustomEvent("Panel Activated", new Dictionary<string, object>{});
                OnGazeTrigger.Invoke();
                // OnGazeExit resets the timer and stops counting, so a steady gaze fires once and
                // also raises OnExitEvent; the gaze must re-enter to fire again.
                OnGazeExit(); 
            }
        }
	}

    public void OnGazeEnter()
    {
        isLoading = true;
        OnEnterEvent.Invoke();
    }


    public void OnGazeExit()
    {
        isLoading = false;
        timerCounter = 0;
        OnExitEvent.Invoke();
    }
}
