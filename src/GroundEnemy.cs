/*
 * Drives a navmesh enemy toward Target: beyond MaxSpotDistance it walks with footstep sound,
 * within range it stops, faces the target and triggers the attack animation, and at zero life it
 * only advances the death timer. Each laser hit takes one life from its Healthbar; the killing hit
 * raises OnEnemyKilled, stops shooting and movement, and plays the death effects. Pause and Resume
 * freeze and restore animation and sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Analytics;

public class GroundEnemy : Enemy , IPause
{
    public AutomaticLasershooter LaserShooter;
    public float MaxSpotDistance = 10.0f;

    private bool isPaused;

    // Use this for initialization
    void Start()
    {
        base.Start();
        LaserShooter.StartShooting();
    }

    // Update is called once per frame
    void Update()
    {
        // A null Target or the paused state skips all behaviour, including the death timer.
        if (Target == null || isPaused)
            return;

        if (EnemyHealthbar.CurrentLife <= 0)
        {
            incrementDeathTimer();
        }
        else if (Vector3.Distance(transform.position, Target.position) > MaxSpotDistance)
        {
            StartWalkingAnimation();
            navMeshAgent.destination = Target.position;
        }
        else
        {
                StopWalkingAnimation();
                // Setting the destination to the current position halts the agent where it stands.
                navMeshAgent.destination = transform.position;
                LookAt(Target.position);
                animator.SetTrigger(Enemy.AttackPropertyName);
        }
    }

    public void StartWalkingAnimation()
    {
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }

        animator.SetBool(Enemy.WalkingPropertyName, true);
    }

    public void StopWalkingAnimation()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        animator.SetBool(Enemy.WalkingPropertyName, false);
    }

    void OnTriggerEnter(Collider other)
    {
        // The life check ignores lasers hitting an enemy already at zero, so they cannot raise
        // OnEnemyKilled again.
        if (other.tag == "Laser" && EnemyHealthbar.CurrentLife > 0)
        {
            EnemyHealthbar.CurrentLife -= 1;
            Analytics.CustomEvent("GroundEnemyWasHit", new Dictionary<string, object>{});

            if (EnemyHealthbar.CurrentLife <= 0)
            {
                Analytics.CustomEvent("GroundEnemyKilled", new Dictionary<string, object>{});
                OnEnemyKilled.Invoke();
                animator.SetTrigger(Enemy.DeadPropertyName);
                StopWalkingAnimation();
                LaserShooter.StopShooting();
                navMeshAgent.destination = transform.position;
                deadTimeCounter = 0;

                DieAnimationFX();
            }
        }
    }

    public void Pause()
    {
        isPaused = true;
        animator.speed = 0;
        audioSource.Pause();
        // Resume does not restore a destination; Update sets one again on the next frame.
        navMeshAgent.destination = transform.position;
    }

    public void Resume()
    {
        isPaused = false;
        animator.speed = 1;
        audioSource.UnPause();
    }
}
