/*
 * Fires the player's laser on the Fire1 button through Fire, which shoots only when active, not
 * paused and at least ShootingInterval seconds after the last shot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Gun : LaserShooter , IPause
{
    private float timer = 0;
    private bool isPaused = false;
    private bool isActive = true;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Fire();
        }
    }

    public void Activate()
    {
        isActive = true;
    }

    public void Deactivate()
    {
        isActive = false;
    }

    public void Fire()
    {
        // With ShootingInterval 1 and a last shot at 10.0, a press at 10.6 is ignored and one at
        // 11.0 fires.
        if(isActive && !isPaused && ((Time.time - getLastShot()) >= ShootingInterval))
        {
            Analytics.CustomEvent("PlayerShotLaser", new Dictionary<string, object>{});
            Shoot();
        }
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void Resume()
    {
        isPaused = false;
    }
}
