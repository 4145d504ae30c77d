/*
 * Moves a player with a CharacterController from keyboard axes, steering by a body whose yaw
 * follows the head each frame. Update first syncs the body's rotation. Then, while moving is
 * enabled, it reads input, moves the player and starts or stops the step sound. DisableMoving and
 * EnableMoving toggle that branch. Start must fetch the controller before Update runs.
 */
using UnityEngine;

public class VRPlayer : MonoBehaviour {

    public Transform head, body;
    public AudioSource StepAudio;
    private CharacterController characterController;
    /// <summary>
    /// getUserInput sets each of these to 0 or 1 from the sign of an input axis.
    /// </summary>
    private float f_front, f_back, f_right, f_left;
    public float moveSpeed = 3f;

    private bool isMoving = true;

    // Use this for initialization
    public void Start ()
    {
        characterController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    public void Update () {

        updateBodyRotation();

        if (isMoving)
        {
            getUserInput();

            // Holding forward and right gives a vector of length about 1.41, which normalizing
            // brings to 1, so diagonal movement is no faster.
            Vector3 movement = body.transform.forward * (f_front - f_back) + body.transform.right * (f_right - f_left);

            // SimpleMove takes a speed in units per second and applies gravity itself, so it is
            // not scaled by deltaTime.
            characterController.SimpleMove(movement.normalized * moveSpeed);
            if (movement.magnitude > 0)
            {
                this.playSteps();
            }
            else
            {
                this.stopSteps();
            }
        }
        else if(this.StepAudio != null && this.StepAudio.isPlaying){
            this.stopSteps();
        }
    }

    private void getUserInput()
    {
        // Gets player movement info
        float vertical = Input.GetAxis("Vertical");        // Gets W,S and Up-Down Arrows
        float horizontal = Input.GetAxis("Horizontal");    // Gets D,A and Left-Right Arrows

        // Calculates direction
        f_front = vertical > 0 ? 1 : 0;
        f_back = vertical < 0 ? 1 : 0;
        f_right = horizontal > 0 ? 1 : 0;
        f_left = horizontal < 0 ? 1 : 0;
    }

    /// <summary>
    /// Keeps the body's pitch and roll and copies only the head's Y angle.
    /// </summary>
    private void updateBodyRotation() {

        // Rotate the body only in the Y axis, X and Z are directed by VR Manager
        Vector3 rotationRestriction = new Vector3(body.transform.rotation.eulerAngles.x,
                                                   head.transform.rotation.eulerAngles.y,
                                                     body.transform.rotation.eulerAngles.z);
                                                             
        // Sets it's rotation to follow restrictions
        body.transform.rotation = Quaternion.Euler(rotationRestriction);
    }

    public void DisableMoving() {
        this.isMoving = false;
    }

    public void EnableMoving()
    {
        this.isMoving = true;
    }

    public Transform GetBodyTransform() {
        return this.body.transform;
    }

    private void playSteps()
    {
        if (StepAudio != null && !StepAudio.isPlaying)
        {
            StepAudio.Play();
        }
    }

    private void stopSteps()
    {
        if (StepAudio != null && StepAudio.isPlaying)
        {
            StepAudio.Stop();
        }
    }

}
