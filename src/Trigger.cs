using UnityEngine;
using UnityEngine.Events;

public class Trigger : MonoBehaviour {

     
    public UnityEvent OnTriggerActivated;
    public bool ActivateOnce;
    private bool activated;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unlike PlayerTrigger, any collider fires it. ActivateOnce limits it to the first entry.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		if (this.ActivateOnce && !activated) {
			activated = true;
			this.OnTriggerActivated.Invoke();
		}
		else if (!this.ActivateOnce) {
			this.OnTriggerActivated.Invoke();
		}
	}
}
