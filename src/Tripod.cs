using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;

/// <summary>
/// Walking laser boss. It chases its target until within MaxSpotDistance, then stops, faces the
/// target and shoots.
/// </summary>
public class Tripod : Enemy, IPause {

    public AudioClip TripodWalking;
    public AutomaticLasershooter LaserShooter;
    public UnityEvent TripodDestroyed;
    public UnityEvent TripodActivated;

    // The maximum distance that this enemy can see it's target
    public float MaxSpotDistance = 15;

    // If this enemy is active - it only updates if it's active
    private bool isActive;
    private bool isPaused = false;

    // Use this for initialization
    new void Start () {
        base.Start();

        this.audioSource.clip = this.TripodWalking;
    }

    // Update is called once per frame
    new void Update() {

        // If it has no target to walk, returns
        if (this.Target == null || !isActive || isPaused)
            return;

        // Once life reaches zero only the death timer advances, and movement and shooting are no
        // longer updated.
        if (EnemyHealthbar.CurrentLife <= 0)
        {
            incrementDeathTimer();
        }
        else if (Vector3.Distance(this.transform.position, Target.position) > this.MaxSpotDistance) {
            // The target is too far, walks towards it

            this.StartWalkingAnimation();

            // Stops shooting
            this.LaserShooter.StopShooting();

            // Sets new destination
            this.navMeshAgent.destination = Target.position;
        }
        else {
            // Setting the agent's destination to its own position holds it in place.
            this.StopWalkingAnimation();

            // Starts shooting
            this.LaserShooter.StartShooting();

            // Stops the agent
            this.navMeshAgent.destination = this.transform.position;

            this.LookAt(Target.position);
        }
    }

    // Starts the animation of walking
    public void StartWalkingAnimation()
    {
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }

        animator.SetBool(Enemy.WalkingPropertyName, true);
    }

    // Stops the animation of walking
    public void StopWalkingAnimation()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        animator.SetBool(Enemy.WalkingPropertyName, false);
    }

    // Starts the logic of the tripod dance
    public void Activate()
    {
        // Shooting starts and TripodActivated fires only on the first call.
        if (!this.isActive)
        {
            this.isActive = true;

            this.LaserShooter.StartShooting();

            this.TripodActivated.Invoke();
        }
    }

	private void OnTriggerEnter(Collider other)
	{
		// If it was hit by a laser
		if (other.tag == "Laser")
		{
            // A laser hit wakes a dormant tripod before damage is applied.
            if (!this.isActive)
            {
                this.Activate();
            }

			// Hits at zero life are ignored. The death sequence and TripodDestroyed run only on
			// the hit that takes life from positive to zero.
			if (this.EnemyHealthbar.CurrentLife > 0)
			{
				// Reduces the enemy's life
				this.EnemyHealthbar.CurrentLife--;

				// Logs
				Analytics.CustomEvent("TripodWasHit", new Dictionary<string, object> {
					{ "tripodCurrentLife", this.EnemyHealthbar.CurrentLife }
				});

				// If it has killed the enemy
				if (this.EnemyHealthbar.CurrentLife <= 0)
				{
					// Logs
					Analytics.CustomEvent("TripodKilled", new Dictionary<string, object> {
						{ "playTime", Time.realtimeSinceStartup }
					});
					
					//Sets the deadParameter of the animator so that it changes to it's dead state
					animator.SetTrigger(DeadPropertyName);

					// Stops the lasers
					this.LaserShooter.StopShooting();

					// Stops navMesh to not move while dead
					this.navMeshAgent.destination = this.transform.position;

					// Stops the audio
					audioSource.Stop();

					// Reset before the death effects so incrementDeathTimer counts from zero.
					this.deadTimeCounter = 0f;
					// Calls it's death FX
					DieAnimationFX();

					// Calls the event that this enemy was destroyed
					if (this.TripodDestroyed != null)
					{
						this.TripodDestroyed.Invoke();
					}
				}
			}
		}
	}

	public void Pause()
	{
		isPaused = true;
		// Animator speed 0 freezes the current pose; Resume sets it back to 1.
		animator.speed = 0f;

		// Stops the agent
		this.navMeshAgent.destination = this.transform.position;

		audioSource.Pause();
	}

	public void Resume()
	{
		isPaused = false;
		// Agent movement and audio are not restored here. The next Update sets a new destination.
		animator.speed = 1f;
	}
}
