using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class PlayerMovedTrigger : MonoBehaviour {

	private bool playerMovedLogged;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Logs PlayerMoved with no parameters, only on the first Player entry; the flag is never
	/// reset, so later entries are ignored.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" && !playerMovedLogged) {
			playerMovedLogged = true;
			Analytics.CustomEvent("PlayerMoved", new Dictionary<string, object> {
			});
		}
	}
}
