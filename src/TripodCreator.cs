using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;

/// <summary>
/// Spawns an already-active tripod every TripodCreationInterval seconds at the spawn point farthest
/// from Target. The interval is never shortened here.
/// </summary>
public class TripodCreator : MonoBehaviour, IPause {

    public UnityEvent KillsEvent;

    public GameObject TripodPrefab;
    public Transform Target;
    public Transform[] SpawnPositions;

    // The current time that must pass for a new enemy to be created.
    public float currentCreationInterval;
    public float TripodCreationInterval = 180f;
    public bool IsActive = true;

    // The current time that was passed (since the last instatiate) - created this way so that we can control the creation variable
    private float creationTimer;
    private bool isPaused = false;

    // Use this for initialization
    void Start () {
        // No tripod is made in Start, so the first one appears after one full interval, 180
        // seconds by default.
        this.currentCreationInterval = this.TripodCreationInterval;
    }

    // The first tripod should not be created at first

    // Update is called once per frame
    void Update () {

        if (!IsActive || isPaused)
            return;
        
        this.creationTimer += Time.deltaTime;

        // If the defined time passed, creates a new instance
        if (creationTimer >= this.currentCreationInterval)
        {
            // The timer is reset to zero after a spawn, so time past the interval is dropped.
            this.InstantiateEnemyAtRandomPoint();

            // Will wait until next interval to create an enemy
            this.creationTimer = 0;
        }
    }

    public virtual void InstantiateEnemyAtRandomPoint()
	{
		Analytics.CustomEvent("ArenaCreatedTripod", new Dictionary<string, object> {
		});

        // Gets random gameobjects
		var currentPoint = this.getEnemyPosition();

        // Creates a new enemy on a random spot
		var enemy = GameObject.Instantiate(TripodPrefab, currentPoint.position, currentPoint.rotation);

        // Gets the enemy created and sets the target
        Tripod enemyCreated = enemy.GetComponent<Tripod>();
        // Activated right away, so the new tripod starts shooting without being hit first.
        enemyCreated.Target = this.Target;

        // Activates the tripod
        enemyCreated.Activate();

        // Adds listener to the new enemy
        enemyCreated.TripodDestroyed.AddListener(this.enemyKilled);
    }

    public Transform getEnemyPosition()
    {
        // The comparison is strict, so ties keep the earliest spawn point.
        var maxDistance = 0f;
        var maxDistanceIndex = 0;

        // Gets the enemy spawn point with the greatest distance from player
        for (int i = 0; i < SpawnPositions.Length; i++)
        {
            var dist = Vector3.Distance(this.Target.position, SpawnPositions[i].position);

            if (dist > maxDistance)
            {
                maxDistance = dist;
                maxDistanceIndex = i;
            }
        }

        // Returns the position of the farthest spawn area compared to player
        return this.SpawnPositions[maxDistanceIndex];
    }

    // Method called when the Kills in the game must be counted. This method will be called once and only once every enemy.
    private void enemyKilled()
    {
        // Calls the event that something must be done when an enemy got killed
        this.KillsEvent.Invoke();
    }

    // ------------------------------------- IPause interface ----------------------------

	public void Pause()
	{
		isPaused = true;
	}

	public void Resume()
	{
		isPaused = false;
	}

    // ------------------------------------------------------------------------
}
