/*
 * Toggles a pause flag, logs it to analytics and sends Pause or Resume by name to every active
 * game object in the scene, so any component with a matching method, such as the IPause
 * implementers, reacts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class PauseManager : MonoBehaviour
{
    private bool isPaused;

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TogglePauseState()
    {
        if (isPaused)
        {
            ResumeGame();
        }
        else
        {
            PauseGame();
        }
    }

    public virtual void PauseGame()
    {
        Analytics.CustomEvent("GamePaused", new Dictionary<string, object>{});
        isPaused = true;
        broadcast("Pause");
    }

    public virtual void ResumeGame()
    {
        Analytics.CustomEvent("GameResumed", new Dictionary<string, object>{ });
        isPaused = false;
        broadcast("Resume");
    }

    void broadcast(string method )
    {
        var gameObjects = FindObjectsOfType(typeof(GameObject));
        foreach(GameObject go in gameObjects)
        {
            // DontRequireReceiver lets objects without the method be skipped without an error
            // being logged.
            go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
    }
}
