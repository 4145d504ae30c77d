/*
 * Spawns LaserPrefab at this transform's position and rotation, plays LaserSound and records the
 * shot time so callers such as Gun can enforce a fire interval.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class LaserShooter : MonoBehaviour {
    public GameObject LaserPrefab;
    public AudioClip LaserSound;
    public float ShootingInterval = 1f;

    private float lastShot;
    AudioSource audioSource;

    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// Init must run before Shoot, since Shoot plays through the AudioSource fetched here.
    /// </summary>
    public void Init()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {

    }

    public void Shoot()
    {
        Instantiate(LaserPrefab, transform.position, transform.rotation);
        audioSource.PlayOneShot(LaserSound);
        lastShot = Time.time;
    }

    public float getLastShot()
    {
        return this.lastShot;
    }
}
