using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    public Transform Player;

	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        // Turns every frame so that the forward axis points at Player.
        transform.LookAt(Player);
    }
}
