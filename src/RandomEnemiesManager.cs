using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;

/// <summary>
/// Spawns enemies at the spawn point farthest from the player. The wait between spawns starts at
/// MaxEnemyCreationInterval and shrinks over time.
/// </summary>
public class RandomEnemiesManager : MonoBehaviour, IPause {

	public UnityEvent KillsEvent;
    public Transform[] SpawnPositions;
    public GameObject[] EnemyPrefabs;
    public Transform Player;

    // The current time that must pass for a new enemy to be created.
    public float currentCreationInterval;
	public float MaxEnemyCreationInterval = 30;
	public float MinEnemyCreationInterval = 2,
    MaxCreationIntervalDecrement = .5f,
    MinCreationIntervalDecrement = .2f,
    MaxCreationIntervalChangeTime = 30f,         // When it will try and decrease the CurrentEnemySpawnInstantiateInterval
    MinCreationIntervalChangeTime = 5;
    public bool IsActive = true;

    // The current time that was passed (since the last instatiate) - created this way so that we can control the creation variable
    private float creationTimer;
	private bool isPaused = false;

    // Use this for initialization
    void Start () {
        // Starts at the slowest rate. The first enemy is spawned in Start even if IsActive is
        // false.
        this.currentCreationInterval = this.MaxEnemyCreationInterval;

        // This method will be called constantly
        Invoke("decreaseCreationInterval", Random.Range(MinCreationIntervalChangeTime, MaxCreationIntervalChangeTime));

        // First inst of an enemy
        this.InstantiateEnemyAtRandomPoint();
    }
	
	// Update is called once per frame
	void Update () {

        // Deactivating or pausing freezes creationTimer, so the wait picks up where it stopped.
        if (!IsActive || isPaused)
            return;
        
        this.creationTimer += Time.deltaTime;

        // If the defined time passed, creates a new instance
        if (creationTimer >= this.currentCreationInterval)
        {
            // The timer is reset to zero afterwards, so time past the interval is dropped and at
            // most one enemy spawns per frame.
            this.InstantiateEnemyAtRandomPoint();

            // Will wait until next interval to create an enemy
            this.creationTimer = 0;
        }
    }

    public virtual void InstantiateEnemyAtRandomPoint()
    {
		Analytics.CustomEvent("ArenaCreatedNewEnemy", new Dictionary<string, object> {
		});

        // Gets random gameobjects
        var currentPoint = this.getEnemyPosition();
        var enemyPrefab = this.getRandomEnemyPrefab();

        // Creates a new enemy on a random spot
        var enemy = GameObject.Instantiate(enemyPrefab, currentPoint.position, currentPoint.rotation);

        // Gets the enemy created and sets the target
        var enemyCreated = enemy.GetComponent<Enemy>();
        // Each spawned enemy gets its own listener, so KillsEvent fires once for each enemy
        // killed.
        enemyCreated.Target = this.Player;

        // Adds listener to the new enemy
        enemyCreated.OnEnemyKilled.AddListener(this.enemyKilled);
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so Length - 1 leaves out the last prefab.
    /// With the default 30, this holds while the interval is above 22.5.
    /// </summary>
    public GameObject getRandomEnemyPrefab()
    {
        // Makes sure that first enemies (above 75% of the max interval) are never of the last enemy type
        if (this.currentCreationInterval > (0.75 * this.MaxEnemyCreationInterval))
            return this.EnemyPrefabs[Random.Range(0, this.EnemyPrefabs.Length - 1)];

        // Returns a random enemy from the available array
        return this.EnemyPrefabs[Random.Range(0, this.EnemyPrefabs.Length)];
    }

    public Transform getEnemyPosition()
    {
        // The comparison is strict, so ties keep the earliest index. If every point is at the
        // player's position, index 0 is returned.
        var maxDistance = 0f;
        var maxDistanceIndex = 0;

        // Gets the enemy spawn point with the greatest distance from player
        for (int i = 0; i < SpawnPositions.Length; i++)
        {
            var dist = Vector3.Distance(this.Player.position, SpawnPositions[i].position);

            if (dist > maxDistance)
            {
                maxDistance = dist;
                maxDistanceIndex = i;
            }
        }

        // Returns the position of the farthest spawn area compared to player
        return this.SpawnPositions[maxDistanceIndex];
    }

    // A method that decreases the interval of creation of new enemies. This method will be called constantly but will try and decrease the interval by a random value
    private void decreaseCreationInterval()
    {
        // Only IsActive gates the decrease. The next call is scheduled either way, so the chain
        // keeps running.
        if (IsActive)
        {
            // Gets the new value of decrease
            var newDecrease = Random.Range(MinCreationIntervalDecrement, MaxCreationIntervalDecrement);

            // If the decrease does not excess creation interval, decrease the interval
            if ((currentCreationInterval - newDecrease) > MinEnemyCreationInterval)
            {
                // Applied only if the result stays above MinEnemyCreationInterval. For example,
                // 2.3 minus 0.4 gives 1.9, so the step is skipped and the interval stays at 2.3.
                this.currentCreationInterval -= newDecrease;
            }
        }

        // This method will be called constantly
        Invoke("decreaseCreationInterval", Random.Range(MinCreationIntervalChangeTime, MaxCreationIntervalChangeTime));
    }

    // Method called when the Kills in the game must be counted. This method will be called once and only once every enemy.
    private void enemyKilled()
    {
        // Calls the event that something must be done when an enemy got killed
        this.KillsEvent.Invoke();
    }

    // ------------------------------------- IPause interface ----------------------------

    public void Activate()
    {
        this.IsActive = true;
    }

    public void Deactivate()
    {
        this.IsActive = false;
    }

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
