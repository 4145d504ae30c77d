/*
 * Runs whole scenes through the test host to check walking, hovering, the gun and its lasers,
 * player damage and death, enemy fire, the three enemy kinds and the spawning of enemy waves. Each
 * test loads a scene with Game.Station, Game.Load or the arena helper, sets input through Engine,
 * advances simulated time with Game.Run, and then reads positions, components or the log that
 * Game.Events gathers, counted with Times. Ranges and tolerances in the asserts leave room for
 * movement that advances in frame-sized steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Walk, hover, shoot, be hit, enemy fire, ground enemy, drone, tripod, waves.</summary>
public class CombatTests
{
    /// <summary>
    /// Drops the height so a direction can be compared with a facing on the ground plane.
    /// </summary>
    static Vector3 flat(Vector3 v) => new Vector3(v.x, 0, v.z);

    [Fact]
    public void WalkMovesAlongTheBodysFacingAndPlaysFootsteps()
    {
        Player player = Game.Station();
        player.head.rotation = Quaternion.Euler(new Vector3(30, 90, 0));
        Vector3 start = player.transform.position;
        Engine.SetAxis("Vertical", 0.4f);
        Game.Run(1);
        Assert.Equal(3, player.transform.position.x - start.x, 1);
        Assert.Equal(start.z, player.transform.position.z, 2);
        Assert.Equal(0, player.body.rotation.eulerAngles.x, 2);
        Assert.True(player.StepAudio.isPlaying);

        // Strafing is added on top of the still-held forward axis, yet one second still covers 3
        // units.
        start = player.transform.position;
        Engine.SetAxis("Horizontal", 1);
        Game.Run(1);
        Assert.Equal(3, Vector3.Distance(start, player.transform.position), 1);

        Engine.SetAxis("Vertical", 0);
        Engine.SetAxis("Horizontal", 0);
        // Both axes at zero must stop the footsteps within a tenth of a second.
        Game.Run(0.1f);
        Assert.False(player.StepAudio.isPlaying);
        Engine.SetAxis("Vertical", 1);
        Game.Run(0.1f);
        // Once moving is disabled, a held forward axis must neither move the player nor restart
        // the footsteps.
        player.DisableMoving();
        start = player.transform.position;
        Game.Run(0.5f);
        Assert.Equal(start, player.transform.position);
        Assert.False(player.StepAudio.isPlaying);
    }

    [Fact]
    public void HoverMovesPerSecondAlongTheHeadAndStopsItsSoundWhenInputsCancel()
    {
        Game.Load("Hover");
        var go = new GameObject("Hoverer");
        var hover = go.AddComponent<VRHover>();
        hover.head = new GameObject("Head").transform;
        hover.body = new GameObject("Body").transform;
        hover.ForwardSfx = go.AddComponent<AudioSource>();
        hover.head.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        Engine.SetAxis("Vertical", 1);
        Engine.SetAxis("Horizontal", 1);
        Game.Run(1);
        // Head forward is +x and the body's right -z: one second moves moveSpeed along their sum.
        Assert.Equal(2.1213f, go.transform.position.x, 3);
        Assert.Equal(-2.1213f, go.transform.position.z, 3);
        Assert.True(hover.ForwardSfx.isPlaying);

        Engine.SetAxis("Vertical", 0);
        Engine.SetAxis("Horizontal", 0);
        // One frame with cancelled inputs is enough to stop the hover sound.
        Game.Run(Game.Frame);
        Assert.False(hover.ForwardSfx.isPlaying);
    }

    [Fact]
    public void GunFiresOneLaserThatFliesUntilTheFirstColliderOnItsWay()
    {
        Game.Station();
        // The first second lets the station settle before the shot.
        Game.Run(1);
        Tripod tripod = Game.Find<Tripod>();
        Engine.PressButton("Fire1");
        Game.Run(0.5f);
        Laser laser = Game.Find<Laser>();
        Assert.Equal(1, Game.Count<Laser>());
        // The bounds are an offset of 1.5 plus the distance flown in half a second, widened for
        // the frame the shot left on.
        Assert.InRange(laser.transform.position.z, 1.5f + 4.6f, 1.5f + 4.9f);

        Game.Run(6.5f);
        // After 7 seconds in all the laser has hit the tripod and been destroyed, taking one point
        // of its health.
        Assert.False(laser);
        Assert.Equal(9, tripod.EnemyHealthbar.CurrentLife);
    }

    [Fact]
    public void GunWaitsShootingIntervalAndHoldsFireWhilePausedOrInactive()
    {
        Game.Station();
        Game.Run(1);
        Gun gun = Game.Find<Gun>();
        // Five presses but two shots: the presses while deactivated and while paused must fire
        // nothing, so the shooting interval has to refuse one of the other three.
        string printed = Game.Events(() =>
        {
            Engine.PressButton("Fire1");
            Game.Run(0.9f);
            Engine.PressButton("Fire1");
            Game.Run(0.2f);
            gun.Deactivate();
            Engine.PressButton("Fire1");
            Game.Run(0.1f);
            gun.Activate();
            gun.Pause();
            Engine.PressButton("Fire1");
            Game.Run(0.1f);
            gun.Resume();
            Engine.PressButton("Fire1");
            Game.Run(0.1f);
        });
        Assert.Equal(2, printed.Times("PlayerShotLaser"));
    }

    [Fact]
    public void LasersHurtHealingWaitsThreeSecondsAndTheEighthKills()
    {
        Player player = Game.Station();
        // Two hits give 0.25, so each hit is worth 0.125 and eight reach 1.0, the killing hit.
        Game.Hit(player, 2);
        Assert.Equal(0.25f, player.DamageTaken);
        Assert.Equal(0.25f, player.DamageOverlay.canvasRenderer.GetAlpha());
        // Healing waits three seconds: at 2.9 nothing has healed, at 3.1 one step of 0.125 is
        // gone, and the overlay alpha follows.
        Game.Run(2.9f);
        Assert.Equal(0.25f, player.DamageTaken);
        Game.Run(0.2f);
        Assert.Equal(0.125f, player.DamageTaken);
        Assert.Equal(0.125f, player.DamageOverlay.canvasRenderer.GetAlpha());

        // Seven more hits on top of the one left make eight, which kills.
        Game.Hit(player, 7);
        Assert.True(player.IsDead);
        // A dead player's move and fire input must be ignored, and the menu loads between 2.9 and
        // 3.1 seconds after death.
        Engine.SetAxis("Vertical", 1);
        Engine.PressButton("Fire1");
        Vector3 where = player.transform.position;
        Game.Run(2.9f);
        Assert.Equal(where, player.transform.position);
        Assert.Equal(0, Game.Count<Laser>());
        Assert.Equal("SpaceStation", SceneManager.GetActiveScene().name);
        Game.Run(0.2f);
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EnemyShooterFiresEveryIntervalOnlyAtItsTarget()
    {
        Player player = Game.Station();
        Tripod tripod = Game.Find<Tripod>();
        player.transform.position = new Vector3(0, 1, 64);
        tripod.LookAt(player.transform.position);
        string printed = Game.Events(() =>
        {
            tripod.LaserShooter.StartShooting();
            Game.Run(2.5f);
            // The crate lies on the line between the player and the tripod, so shots while it
            // stands hit the crate and are not logged as hits on the player; the count of three
            // covers only shots with a clear line.
            var crate = new GameObject("Crate").AddComponent<Collider>();
            crate.transform.position = new Vector3(0, 1.6f, 66.5f);
            Game.Run(2);
        });
        Assert.Equal(3, printed.Times("EnemyShotPlayer"));

        printed = Game.Events(() =>
        {
            // With the crate gone and two paused seconds counted for nothing, resuming must give
            // exactly one shot in the next tenth of a second.
            Object.Destroy(GameObject.Find("Crate"));
            tripod.LaserShooter.Pause();
            Game.Run(2);
            tripod.LaserShooter.Resume();
            Game.Run(0.1f);
        });
        Assert.Equal(1, printed.Times("EnemyShotPlayer"));
    }

    [Fact]
    public void GroundEnemyChasesAttacksDiesOnceAndIsRemoved()
    {
        Player player = Game.Station();
        // Walking forward for 1.6 seconds reaches the trigger that spawns the ground enemy near
        // (-12, 1, 35).
        Engine.SetAxis("Vertical", 1);
        Game.Run(1.6f);
        Engine.SetAxis("Vertical", 0);
        GroundEnemy enemy = Game.Find<GroundEnemy>();
        Assert.InRange(Vector3.Distance(new Vector3(-12, 1, 35), enemy.transform.position), 0, 0.5f);
        Game.Run(9);
        float distance = Vector3.Distance(enemy.transform.position, player.transform.position);
        // After nine seconds of chasing, the enemy stops between 9.5 and 10 units off, faces the
        // player on the ground plane, attacks and no longer walks.
        Assert.InRange(distance, 9.5f, 10);
        Vector3 toPlayer = flat(player.transform.position - enemy.transform.position).normalized;
        Assert.Equal(0, Vector3.Distance(enemy.transform.forward, toPlayer), 2);
        Assert.True(enemy.GetComponent<Animator>().GetBool(Enemy.AttackPropertyName));
        Assert.False(enemy.GetComponent<Animator>().GetBool(Enemy.WalkingPropertyName));

        // Four hits on the ground enemy log three hits and one kill, and the kill stops its
        // shooter, plays the death clip and shows the explosion.
        string printed = Game.Events(() => Game.Hit(enemy, 4));
        Assert.Equal(0, enemy.EnemyHealthbar.Lifebar.fillAmount);
        Assert.Equal(3, printed.Times("GroundEnemyWasHit"));
        Assert.Equal(1, printed.Times("GroundEnemyKilled"));
        Assert.False(enemy.LaserShooter.IsShooting);
        Assert.Contains(enemy.DeathClip, enemy.GetComponent<AudioSource>().oneShots);
        Assert.True(enemy.FireExplosion.activeSelf);
        // The dead enemy must still exist at 1.9 seconds and be gone by 2.1.
        Game.Run(1.9f);
        Assert.True(enemy);
        Game.Run(0.2f);
        Assert.False(enemy);
    }

    [Fact]
    public void GroundEnemyFreezesWhilePausedAndGoesOnAfter()
    {
        Game.Station();
        Game.Named<GroundEnemiesManager>("GroundEnemiesManager").InstantiateEnemyAtRandomPoint();
        Game.Run(0.5f);
        GroundEnemy enemy = Game.Find<GroundEnemy>();
        // P toggles the pause: positions freeze and animators run at speed 0 until the second
        // press sets them back to 1.
        Engine.PressKey(KeyCode.P);
        Game.Run(0.1f);
        Vector3 frozen = enemy.transform.position;
        Game.Run(1);
        Assert.Equal(frozen, enemy.transform.position);
        Assert.Equal(0, enemy.GetComponent<Animator>().speed);
        Engine.PressKey(KeyCode.P);
        Game.Run(1);
        Assert.NotEqual(frozen, enemy.transform.position);
        Assert.Equal(1, enemy.GetComponent<Animator>().speed);
    }

    [Fact]
    public void DroneChasesStopsWithinItsSpotDistanceAndDies()
    {
        Player player = Game.Station();
        Game.Named<EnemiesManager>("DroneManager").InstantiateEnemyAtRandomPoint();
        // Eighteen seconds let the drone close in until it stops 4.5 to 5 units from the player
        // and attacks.
        Game.Run(18);
        Drone drone = Game.Find<Drone>();
        Assert.InRange(Vector3.Distance(drone.transform.position, player.transform.position), 4.5f, 5);
        Assert.True(drone.GetComponent<Animator>().GetBool(Enemy.AttackPropertyName));

        int killed = 0;
        drone.OnEnemyKilled.AddListener(() => killed++);
        // Three hits log two hits and one kill, and the kill event fires exactly once to a
        // listener added from outside.
        string printed = Game.Events(() => Game.Hit(drone, 3));
        Assert.Equal(2, printed.Times("DroneEnemyWasHit"));
        Assert.Equal(1, printed.Times("DroneEnemyKilled"));
        Assert.Equal(1, killed);
        Game.Run(2.1f);
        Assert.False(drone);
    }

    [Fact]
    public void TripodWakesOnItsFirstHitChasesShootsAndDies()
    {
        Player player = Game.Station();
        Tripod tripod = Game.Find<Tripod>();
        // Until its first hit the tripod stays at (0, 1, 70) however long the game runs.
        Game.Run(2);
        Assert.Equal(new Vector3(0, 1, 70), tripod.transform.position);

        int destroyed = 0;
        tripod.TripodDestroyed.AddListener(() => destroyed++);
        string printed = Game.Events(() =>
        {
            // The first of these hits wakes the tripod, which then chases for 16 seconds, stops
            // 14.5 to 15 units from the player and shoots.
            Game.Hit(tripod, 2);
            Game.Run(16);
        });
        Assert.Equal(1, printed.Times("TripodActivated"));
        Assert.InRange(Vector3.Distance(tripod.transform.position, player.transform.position), 14.5f, 15);
        Assert.True(printed.Times("EnemyShotPlayer") > 0);

        Engine.PressKey(KeyCode.P);
        Game.Run(0.1f);
        Assert.Equal(0, tripod.GetComponent<Animator>().speed);
        Engine.PressKey(KeyCode.P);
        Game.Run(0.1f);
        // Nine more hits log eight hits and one kill, and the destroyed event fires once.
        printed = Game.Events(() => Game.Hit(tripod, 9));
        Assert.Equal(8, printed.Times("TripodWasHit"));
        Assert.Equal(1, printed.Times("TripodKilled"));
        Assert.Equal(1, destroyed);
    }

    [Fact]
    public void StationWavesSpawnAtTheFarthestPointUpToTheCapAndCountTheKills()
    {
        Player player = Game.Station();
        var ground = Game.Named<GroundEnemiesManager>("GroundEnemiesManager");
        // At one enemy per second, the five seconds after the walk would give at least five
        // enemies, so the count of three shows the cap, not the interval.
        ground.CreationInterval = 1;
        string printed = Game.Events(() =>
        {
            Engine.SetAxis("Vertical", 1);
            Game.Run(1.6f);
            Engine.SetAxis("Vertical", 0);
            Game.Run(5);
        });
        Assert.Equal(3, printed.Times("CreatedNewEnemy"));

        GroundEnemy[] enemies = Object.FindObjectsOfType(typeof(GroundEnemy)).Cast<GroundEnemy>().ToArray();
        printed = Game.Events(() =>
        {
            // The door log must wait for the last of the three kills: two dead enemies give none
            // and the third gives one.
            Game.Hit(enemies[0], 3);
            Game.Hit(enemies[1], 3);
        });
        Assert.Equal(0, printed.Times("LogGreenLightDoorOpenByKillingEnemies"));
        printed = Game.Events(() => Game.Hit(enemies[2], 3));
        Assert.Equal(1, printed.Times("LogGreenLightDoorOpenByKillingEnemies"));
    }

    [Fact]
    public void WavesUseTheFarthestSpawnPointAndWaitWhileInactiveOrPaused()
    {
        Player player = Game.Station();
        var drones = Game.Named<EnemiesManager>("DroneManager");
        // The spawn point picked is the farthest from the player; at (0, 1, 70) the point (10, 1,
        // 60) is about 14.1 away and (-10, 1, 45) about 26.9, so the second wins.
        Assert.Equal(new Vector3(10, 1, 60), drones.getEnemyPosition().position);
        player.transform.position = new Vector3(0, 1, 70);
        Assert.Equal(new Vector3(-10, 1, 45), drones.getEnemyPosition().position);

        drones.CreationInterval = 1;
        // Neither 1.5 seconds inactive nor 1.5 seconds active but paused count toward the
        // interval; only the 1.05 seconds after Resume do, which is enough for one drone.
        Game.Run(1.5f);
        drones.Activate();
        drones.Pause();
        Game.Run(1.5f);
        Assert.Equal(0, Game.Count<Drone>());
        drones.Resume();
        Game.Run(1.05f);
        Assert.Equal(1, Game.Count<Drone>());
    }

    /// <summary>
    /// Loads the arena and sets the longest spawn interval before the first frame runs.
    /// </summary>
    static RandomEnemiesManager arena(float maxInterval)
    {
        Game.Load("Arena");
        var waves = Game.Find<RandomEnemiesManager>();
        waves.MaxEnemyCreationInterval = maxInterval;
        return waves;
    }

    [Fact]
    public void ArenaSpawnsAtOnceThenEachIntervalAndScoresEveryKill()
    {
        RandomEnemiesManager waves = arena(2);
        Game.Find<TripodCreator>().TripodCreationInterval = 3;
        Game.Run(0.1f);
        Enemy first = Game.Find<Enemy>();
        // The first enemy appears at once, as a ground enemy near (15, 1, 15), and a second comes
        // within the 2-second maximum interval.
        Assert.InRange(Vector3.Distance(new Vector3(15, 1, 15), first.transform.position), 0, 0.5f);
        Assert.IsType<GroundEnemy>(first);
        Game.Run(2);
        Assert.Equal(2, Game.Count<Enemy>());
        Game.Run(1);
        Tripod tripod = Game.Find<Tripod>();
        Game.Run(0.5f);
        Assert.InRange(tripod.transform.position.x, 12, 14.5f);

        // Killing a ground enemy and a tripod scores two, one point per kill whatever the kind.
        Game.Hit(first, 3);
        Game.Hit(tripod, 10);
        Assert.Equal("2", Game.Find<ScorePanel>().ScoreText.text);
    }

    [Fact]
    public void ArenaHoldsBackTheLastTypeEarlyAndNeverShrinksToTheMinimum()
    {
        RandomEnemiesManager waves = arena(30);
        waves.MinEnemyCreationInterval = 29;
        waves.MinCreationIntervalChangeTime = 0.05f;
        waves.MaxCreationIntervalChangeTime = 0.1f;
        Game.Run(0.1f);
        // At the start, fifty draws all give the ground enemy, so the later types are held back.
        Assert.All(Enumerable.Range(0, 50), _ => Assert.Equal("GroundEnemy", waves.getRandomEnemyPrefab().name));
        Game.Run(5);
        // After five seconds of interval changes every 0.05 to 0.1 seconds, the interval has moved
        // toward the minimum of 29 but stays above it.
        Assert.InRange(waves.currentCreationInterval, 29.0001f, 29.5f);
        // With the interval forced down to 22.5, drones must turn up among fifty draws.
        waves.currentCreationInterval = 22.5f;
        Assert.Contains(Enumerable.Range(0, 50), _ => waves.getRandomEnemyPrefab().name == "Drone");
    }
}
