using UnityEngine;

/// <summary>
/// Implemented by objects that react to the user's gaze and to shooting while gazed at.
/// </summary>
public interface IGvrGazeResponder {

    // Called when the user is looking on a Shootable 
    void OnGazeEnter();

    // Called when the user stops looking on the Shootable 
    void OnGazeExit();

    // Called when the user shoots 
    void OnGazeTrigger();
}
