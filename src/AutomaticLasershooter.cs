/*
 * Fires the inherited laser automatically once at least ShootingInterval seconds have passed since
 * the last shot, while shooting is on and not paused. Each shot needs a forward raycast to hit an
 * object tagged TargetTag. Each shot also logs an analytics event.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AutomaticLasershooter : LaserShooter, IPause {

    public string TargetTag;
    public bool IsShooting;
    private bool isPaused;

    // Use this for initialization
    void Start() {
        Init();
    }

    // Update is called once per frame
    void Update() {

        //Pause
        if (isPaused) {
            return;
        }

        RaycastHit rayHit;

        // The shooting flag and the interval are checked first, so the raycast only runs on frames
        // where a shot could actually fire.
        if (IsShooting && Time.time - getLastShot() >= ShootingInterval &&
            Physics.Raycast(transform.position, transform.forward, out rayHit)) {

            // Raycast reports only the first collider hit, so any other object in front blocks the
            // shot.
            if (rayHit.transform.tag == TargetTag) {

                //Analytics
                Analytics.CustomEvent("EnemyShotPlayer", new Dictionary<string, object>
            {
            });

                Shoot();
            }
        }
    }

    public void StartShooting() {
        IsShooting = true;
    }

    public void StopShooting() {
        IsShooting = false;
    }

    public void Pause() {
        isPaused = true;
    }
    public void Resume() {
        isPaused = false;
    }


}
