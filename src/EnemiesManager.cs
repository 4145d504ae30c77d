/*
 * Spawns EnemyPrefab every CreationInterval seconds while active and not paused. Each enemy
 * appears at the spawn point farthest from the player, is given the player as its Target, and is
 * recorded in a list. Activate/Deactivate and Pause/Resume both gate spawning through separate
 * flags.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class EnemiesManager : MonoBehaviour
{
    public Transform[] SpawnPositions;
    public GameObject EnemyPrefab;
    public float CreationInterval = 15.0f;
    public Transform Player;
    public bool IsActive;

    private float creationTimer;
    private bool isPaused;

    /// <summary>
    /// Entries are only added; nothing in this class removes them.
    /// </summary>
    private List<Enemy> enemies = new List<Enemy>();

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    protected virtual void Update() {
        // The timer is not advanced while inactive or paused, so counting continues from the
        // stored value afterwards.
        if (!IsActive || isPaused) {
            return;
        }
        creationTimer += Time.deltaTime;

        // Resetting to 0 rather than subtracting the interval discards the frame's overshoot, so
        // spawns come slightly more than CreationInterval apart.
        if (creationTimer >= CreationInterval) {
            InstantiateEnemyAtRandomPoint();
            creationTimer = 0;
        }
    }

    /// <summary>
    /// Virtual, so subclasses can replace how and where enemies are spawned.
    /// </summary>
    public virtual void InstantiateEnemyAtRandomPoint() {

        //Analytics
        Analytics.CustomEvent("CreatedNewEnemy", new Dictionary<string, object>
        {
        });

        Transform spawnPosition = getEnemyPosition();

        //Create the new enemy
        GameObject newEnemy = Instantiate(EnemyPrefab, spawnPosition.position, spawnPosition.rotation);
        // GetComponent returns null when the prefab has no Enemy component, and the next line then
        // throws.
        Enemy newEnemyScript = newEnemy.GetComponent<Enemy>();
        newEnemyScript.Target = Player;
        addEnemyToList(newEnemyScript);
    }

    public void addEnemyToList(Enemy enemyScript) {
        enemies.Add(enemyScript);
    }

    //Returns the farest spawn position from the player
    public Transform getEnemyPosition() {
        //Find the farthest spawn transform
        int farthestIndex = 0;
        // Starting at 0 means any point farther than zero wins. For distances 4, 9, 9 the result
        // is index 1.
        float farthestDistance = 0.0f;

        // Strict > keeps the first of equally far points. An empty SpawnPositions throws on index 0.
        for (int i = 0; i < SpawnPositions.Length; i++) {
            float distanceToPlayer = Vector3.Distance(Player.position, SpawnPositions[i].position);
            if (distanceToPlayer > farthestDistance) {
                farthestDistance = distanceToPlayer;
                farthestIndex = i;
            }
        }

        return SpawnPositions[farthestIndex];
    }

    public void Activate() {
        IsActive = true;
    }

    public void Deactivate() {
        IsActive = false;
    }

    public void Pause() {
        isPaused = true;
    }

    public void Resume() {
        isPaused = false;
    }
}
