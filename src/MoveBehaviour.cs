/*
 * Reads the Vertical and Horizontal axes each frame into MoveDirection flags of 0 or 1 and turns
 * the body to the head's yaw; callers read those flags, the body transform, the
 * CharacterController and the isMoving state through the getters.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class MoveBehaviour : MonoBehaviour
{
    public Transform head;
    public Transform body;

    public float moveSpeed = 3;
    private CharacterController characterController;
    private float f_front, f_back, f_right, f_left;

    private bool isMoving = true;

    private MoveDirection moveDirection;

    public void Start()
    {
        characterController = GetComponent<CharacterController>();
    }

    public void Update()
    {
        updateBodyRotation();
        getUserInput();
    }

    private void getUserInput()
    {
        float vertical = Input.GetAxis("Vertical");
        float horizontal = Input.GetAxis("Horizontal");

        // Axis values collapse to flags: vertical 0.3 gives front 1 and back 0, and vertical 0
        // clears both, so analog strength is lost.
        moveDirection.front = vertical > 0 ? 1 : 0;
        moveDirection.back = vertical < 0 ? 1 : 0;

        moveDirection.right = horizontal > 0 ? 1 : 0;
        moveDirection.left = horizontal < 0 ? 1 : 0;
    }

    void updateBodyRotation()
    {
        // Only yaw follows the head; the body keeps its own pitch and roll, so looking down does
        // not tilt the body.
        Vector3 newBodyRotation = new Vector3(body.transform.rotation.eulerAngles.x, head.transform.rotation.eulerAngles.y, body.transform.rotation.eulerAngles.z);
        body.transform.rotation = Quaternion.Euler(newBodyRotation);
    }

    public void DisableMoving()
    {
        isMoving = false;
    }

    public void EnableMoving()
    {
        isMoving = true;
    }

    public Transform GetBodyTransform()
    {
        return body.transform;
    }

    public bool IsMoving()
    {
        return isMoving;
    }

    public MoveDirection getMoveDirection()
    {
        return this.moveDirection;
    }

    public CharacterController getCharacterController()
    {
        return this.characterController;
    }
}
