using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class Drone : Enemy
{
    public AutomaticLasershooter LaserShooter;
    public UnityEvent DroneDestroyed;
    public float MaxSpotDistance = 5;

    // Use this for initialization
    void Start() {
        // Enemy.Start is not virtual and Unity calls only this one. base.Start() is what fills
        // animator, navMeshAgent and audioSource.
        base.Start();
        LaserShooter.StartShooting();
    }

    // Update is called once per frame
    void Update() {
        //The drone will try to kill the player
        if (Target == null) {
            return;
        }

        //If the drone is already dead
        if (EnemyHealthbar.CurrentLife <= 0) {
            incrementDeathTimer();
            return;
        }
          
        //If the drone is far from its target it will walk
        if (Vector3.Distance(transform.position, Target.position) > MaxSpotDistance)
        {
            StartWalkingAnimation();
            navMeshAgent.destination = Target.position;
        }
        //Otherwise (it is close enough), it will try to kill its target
        else {
            StopWalkingAnimation();
            navMeshAgent.destination = transform.position;
            LookAt(Target.position);
            animator.SetTrigger(AttackPropertyName);
        }
    }

    public void StartWalkingAnimation()
    {
        animator.SetBool(WalkingPropertyName, true);
    }

    public void StopWalkingAnimation()
    {
        animator.SetBool(WalkingPropertyName, false);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Each Laser trigger costs one life. Requiring life above 0 keeps hits on a dead drone
        // from counting or running the death sequence twice.
        if (other.tag == "Laser" && EnemyHealthbar.CurrentLife > 0)
        {
            EnemyHealthbar.CurrentLife--;

            //Analytics
            Analytics.CustomEvent("DroneEnemyWasHit", new Dictionary<string, object>
            {
                { "droneLife", EnemyHealthbar.CurrentLife }
            });

            //Dead
            if (EnemyHealthbar.CurrentLife <= 0)
            {
                Analytics.CustomEvent("DroneEnemyKilled", new Dictionary<string, object>{});

                animator.SetTrigger(DeadPropertyName);
                StopWalkingAnimation();
                LaserShooter.StopShooting();
                navMeshAgent.destination = transform.position;
                // Resetting the counter makes the removal delay start at the moment of death.
                deadTimeCounter = 0;
                OnEnemyKilled.Invoke();
                DieAnimationFX();
            }
        }
    }

}
