/*
 * Abstract base that caches the animator, agent and audio source in Start; a subclass's own Start
 * must call base.Start. It holds the shared animator parameter names. After death a subclass calls
 * incrementDeathTimer each frame to destroy the object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.AI;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(NavMeshAgent))]
public abstract class Enemy : MonoBehaviour {

    /// <summary>
    /// These strings must match the Animator parameter names.
    /// </summary>
    public static string WalkingPropertyName = "IsWalking";
    public static string AttackPropertyName = "Attack";
    public static string DeadPropertyName = "Died";

    public AudioClip DeathClip;
    public GameObject FireExplosion;
    public Healthbar EnemyHealthbar;
    public Transform Target;
    public UnityEvent OnEnemyKilled;

    public float DisappearTime = 2;

    protected NavMeshAgent navMeshAgent;
    protected Animator animator;
    protected AudioSource audioSource;
    /// <summary>
    /// Set to 0 by the subclass at death. With DisappearTime 2, the object is destroyed on the
    /// first frame the counter exceeds 2 seconds.
    /// </summary>
    protected float deadTimeCounter;

    // Use this for initialization
    public void Start() {
        animator = GetComponent<Animator>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        audioSource = GetComponent<AudioSource>();
    }

    public void incrementDeathTimer() {
        deadTimeCounter += Time.deltaTime;
        if (deadTimeCounter > DisappearTime) {
            Destroy(gameObject);
        }
    }

    public void DieAnimationFX() {
        // Both effects are optional; a null clip or explosion is skipped.
        if (DeathClip != null) {
            audioSource.PlayOneShot(DeathClip);
        }
        if (FireExplosion != null) {
            FireExplosion.SetActive(true);
        }
    }

    public void LookAt(Vector3 position) {
        // Keeps the enemy's own height, so it turns only around the vertical axis.
        Vector3 targetPosition = new Vector3(position.x,
                                        this.transform.position.y,
                                        position.z);
        this.transform.LookAt(targetPosition);
    }
}
