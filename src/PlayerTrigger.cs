/*
 * Raises an inspector-assigned event when a collider tagged Player enters this trigger, either on
 * every entry or only once.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerTrigger : MonoBehaviour {


     
    public UnityEvent OnTriggerActivated;
    public bool ActivateOnce;
    /// <summary>
    /// Set on the first firing and checked only when ActivateOnce is true.
    /// </summary>
    private bool activated;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
			if (this.ActivateOnce && !activated) {
				activated = true;
				this.OnTriggerActivated.Invoke();
			}
			else if (!this.ActivateOnce) {
				this.OnTriggerActivated.Invoke();
			}
        }
	}
}
