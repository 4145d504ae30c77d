using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Routes joystick button presses to the four events. P on the keyboard also fires Button1Pressed.
/// </summary>
public class GamepadInputHelper : MonoBehaviour {
    public UnityEvent Button0Pressed;
    public UnityEvent Button1Pressed;
    public UnityEvent Button2Pressed;
    public UnityEvent Button3Pressed;

    private Dictionary<string, UnityEvent> eventMapper;
    private void Start()
    {
        eventMapper = new Dictionary<string, UnityEvent>();
        eventMapper.Add("Button0", Button0Pressed);
        eventMapper.Add("Button1", Button1Pressed);
        eventMapper.Add("Button2", Button2Pressed);
        eventMapper.Add("Button3", Button3Pressed);
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.P)) // P for pause
        {
            Button1Pressed.Invoke();
        }

        bool isKeyInvoked = false;
        
        // Scans every KeyCode whose name ends with a mapped key. For example, JoystickButton0 and
        // Joystick1Button0 both match "Button0", and JoystickButton10 matches none. At most one
        // event fires from this scan per frame, and the first match in enum order wins.
        foreach (KeyCode key in System.Enum.GetValues(typeof(KeyCode)))
        {
            if (isKeyInvoked)
                break;

            foreach (string eventKey in eventMapper.Keys)
            {
                if (key.ToString().EndsWith(eventKey) && Input.GetKeyDown(key))
                {
                    UnityEvent unityEvent = null;
                    if (eventMapper.TryGetValue(eventKey, out unityEvent))
                    {
                        isKeyInvoked = true;
                        unityEvent.Invoke();
                        break;
                    }
                }
            }
        }
    }
}
