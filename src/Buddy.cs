/*
 * Moves a NavMeshAgent companion and shows its messages. In tutorial mode it only turns to face
 * the player. Otherwise a per-frame status switch runs: Idle faces the player, GoingToDestination
 * halts within one unit of the destination, and FollowingPlayer chases the player until close. A
 * click on the BuddyCanvas button fires the SpaceStationManager trigger and hides the canvas.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class Buddy : MonoBehaviour {

    public enum BuddyStatus {
        Idle,
        GoingToDestination,
        FollowingPlayer,
        GoingToPosition
    }

    public Animator Animator;
    public Player Player;
    public BuddyCanvas BuddyCanvas;

    /// <summary>
    /// Radius at which a following buddy stops and faces the player, and also how far ahead of the
    /// player inFrontOfPlayer aims.
    /// </summary>
    public float followPlayerDistance = 3;
    public float waitForPlayerDistance = 5;
    public float reachPlayerDistance = 10;
    public bool isTutorialMode = true;

    public float speed = 3;

    public float robotTalkInterval = 2;
    /// <summary>
    /// Seconds accumulated by talk() since the robot sound last played.
    /// </summary>
    private float robotTalkIntervalCounter;
    private NavMeshAgent navMeshAgent;

    private AudioSource robotSound;
    private Vector3 currentDestination;
    private BuddyStatus currentStatus;

    // Use this for initialization
    void Start() {
        navMeshAgent = GetComponent<NavMeshAgent>();
        robotSound = GetComponent<AudioSource>();
        BuddyCanvas.OnButtonClick.AddListener(canvasButtonClick);
    }

    // Update is called once per frame
    void Update() {

        //In tutorial the buddy always looks at the player
        if (isTutorialMode) {
            lookAt(Player.gameObject.transform.position);
            // Returning here skips the status switch, so no navigation target is set while in
            // tutorial mode.
            return;
        }

        switch (currentStatus) {
            case BuddyStatus.Idle:
                lookAt(Player.gameObject.transform.position);
                break;
            case BuddyStatus.GoingToDestination:
                goingToDestination();
                break;
            case BuddyStatus.FollowingPlayer:
                followingPlayer();
                break;
        }
    }

    private void goingToDestination() {
        if (Vector3.Distance(transform.position, currentDestination) < 1) {
            // Setting the destination to the current position halts the agent before switching to
            // Idle.
            navMeshAgent.destination = this.transform.position;
            currentStatus = BuddyStatus.Idle;
        }
    }

    private void talk() {
        robotTalkIntervalCounter += Time.deltaTime;
        // With robotTalkInterval 2, the sound plays once the summed frame times reach 2 seconds.
        // Resetting to 0 drops any overshoot.
        if (robotTalkIntervalCounter >= robotTalkInterval) {
            robotSound.Play();
            robotTalkIntervalCounter = 0;
        }
    }

    private void followingPlayer() {
        float distanceToPlayer = Vector3.Distance(Player.transform.position, this.transform.position);
        // With followPlayerDistance 3, a player 2.5 away makes the buddy stop and face them. At 4
        // away the destination becomes the player's current position, re-set every frame so it
        // tracks a moving player.
        if (distanceToPlayer <= followPlayerDistance) {
            navMeshAgent.destination = transform.position;
            lookAt(Player.gameObject.transform.position);
        } else {
            navMeshAgent.destination = Player.transform.position;
        }
    }

    private void inFrontOfPlayer() {
        // Aims at a point followPlayerDistance units ahead of the player along the player's body
        // forward direction.
        Vector3 direction = Player.transform.position + (Player.GetBodyTransform().forward * followPlayerDistance);
        navMeshAgent.destination = direction;
        lookAt(Player.gameObject.transform.position);
    }

    public void GoAfterPlayer() {
        currentStatus = BuddyStatus.FollowingPlayer;
        // Stores the player's position only at call time; followingPlayer reads the live player
        // position instead.
        currentDestination = Player.gameObject.transform.position;
    }

    public void TalkToPlayer(string message, string buttonText) {
        ShowText(message, buttonText);
        robotSound.Play();
    }

    private void ShowText(string message, string buttonText) {
        BuddyCanvas.BuddyText.text = message;
        // A null or empty button text hides the button, leaving a text-only message.
        if (buttonText != null && buttonText.Length > 0) {
            BuddyCanvas.BuddyButton.gameObject.SetActive(true);
            BuddyCanvas.BuddyButton.ButtonText.text = buttonText;
        } else {
            BuddyCanvas.BuddyButton.gameObject.SetActive(false);
        }
        // The canvas is shown only after its text and button state are set.
        BuddyCanvas.gameObject.SetActive(true);
    }

    public void GoToPosition(Vector3 position) {
        currentStatus = BuddyStatus.GoingToPosition;
        currentDestination = position;
        navMeshAgent.destination = currentDestination;
    }

    void lookAt(Vector3 position) {
        // Keeping the buddy's own height makes LookAt rotate only around the vertical axis, so it
        // never tilts up or down.
        Vector3 targetPosition = new Vector3(position.x,
                                            this.transform.position.y,
                                            position.z);
        this.transform.LookAt(targetPosition);
    }

    private void canvasButtonClick() {
        SpaceStationManager.Instance.PlayTrigger();
        BuddyCanvas.gameObject.SetActive(false);
    }
}
