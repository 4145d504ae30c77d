using UnityEngine;
using Xunit;

public class CombatTests
{
    [Fact]
    public void Job3_GunFiresOncePerIntervalAndTheLaserFliesUntilItTouchesACollider()
    {
        Game.Load("Test");
        var laserPrefab = new GameObject("Laser") { tag = "Laser" };
        laserPrefab.AddComponent<Laser>();
        laserPrefab.AddComponent<Collider>().radius = 0.1f;
        laserPrefab.SetActive(false);
        var gun = new GameObject("Gun").AddComponent<Gun>();
        gun.LaserPrefab = laserPrefab;
        new GameObject("Wall").AddComponent<Collider>().transform.position = new Vector3(0, 0, 5);
        Game.Run(1);

        Engine.PressButton("Fire1");
        Game.Run(0.3f);
        Engine.PressButton("Fire1");
        Game.Run(0.1f);
        Assert.Equal(1, Game.Count<Laser>());
        Assert.InRange(Game.Find<Laser>().transform.position.z, 3.6f, 4f);

        Game.Run(0.2f);
        Assert.Equal(0, Game.Count<Laser>());
    }
}
