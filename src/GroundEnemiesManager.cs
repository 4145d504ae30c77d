/*
 * Spawns at most MaxEnemiesCreated GroundEnemy instances at positions chosen by the base
 * EnemiesManager, hooks each one's kill event, and raises KillsEvent when kills reach
 * NumKillsForEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class GroundEnemiesManager : EnemiesManager
{
    public int NumKillsForEvent = 3;
    public int MaxEnemiesCreated = 3;

    private int numOfEnemiesCreated;

    public UnityEngine.Events.UnityEvent KillsEvent;

    private int numOfEnemiesKilled;

    // Use this for initialization
    void Start()
    {
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void InstantiateEnemyAtRandomPoint()
    {
        // The cap counts enemies ever created, not those alive, so with the default 3 a fourth
        // call does nothing even after kills.
        if (numOfEnemiesCreated < MaxEnemiesCreated)
        {
            ++numOfEnemiesCreated;
            Analytics.CustomEvent("CreatedNewEnemy", new Dictionary<string, object>{});

            Transform enemyPoint = getEnemyPosition();
            GameObject enemyObject = Instantiate(EnemyPrefab, enemyPoint.position, enemyPoint.rotation);

            GroundEnemy enemy = enemyObject.GetComponent<GroundEnemy>();
            enemy.Target = Player;
            enemy.OnEnemyKilled.AddListener(EnemyKilled);

            addEnemyToList(enemy);
        }
    }

    private void EnemyKilled()
    {
        ++numOfEnemiesKilled;
        // Equality fires the event only on exactly the third kill with defaults; later kills pass
        // the count without firing.
        if(numOfEnemiesKilled == NumKillsForEvent)
        {
            KillsEvent.Invoke();
        }
    }
}
