using UnityEngine;

public class VRHover : MoveBehaviour {

    public AudioSource ForwardSfx;

    // Use this for initialization
    void Start () {
        base.Start();
	}
	
	// Update is called once per frame
	void Update () {
        base.Update();

        if (IsMoving()) {
            MoveDirection direction = getMoveDirection();

            // Forward follows the head, so looking up or down tilts the motion. Strafing follows
            // the body.
            Vector3 movement = head.transform.forward * (direction.front - direction.back) + body.transform.right * (direction.right - direction.left);

            // Normalized so diagonals are not faster. Move takes a displacement, so it is scaled by
            // the frame time and moveSpeed is distance per second.
            getCharacterController().Move(movement.normalized * moveSpeed * Time.deltaTime);
            // Opposite inputs cancel to a zero vector, which stops the sound.
            if (movement.magnitude > 0)
            {
                this.playForwardSfx();
            }
            else {
                this.stopForwardSfx();
            }
        }
        else {
            this.stopForwardSfx();
        }
    }

    private void playForwardSfx()
    {
        if (ForwardSfx != null && !ForwardSfx.isPlaying) {
            ForwardSfx.Play();
        }
    }

    private void stopForwardSfx()
    {
        if (ForwardSfx != null && ForwardSfx.isPlaying)
        {
            ForwardSfx.Stop();
        }
    }
}
