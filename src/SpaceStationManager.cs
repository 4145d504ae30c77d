using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Coordinates the scene. It starts the soundtrack, routes shared trigger events to the enemy
/// managers and the tripod, and logs progress to analytics.
/// </summary>
public class SpaceStationManager : MonoBehaviour {

	public static SpaceStationManager Instance = null;

	public SoundManager SoundManager;
	public EnemiesManager GroundEnemyManager;
	public EnemiesManager DroneEnemyManager;
	public DoorsManager DoorsManager;
	public Player player;
	public Tripod Tripod;
	public Trigger[] triggers;

	private enum AudioClips { Normal, Danger };
	private bool playerMovedLogged = false;

	// Use this for initialization
	void Start ()
	{
		// Hides the system cursor for first-person play.
		Cursor.visible = false;

		this.initInstance();
		this.StartNormalSoundtrack();
		this.initTriggers();
	}

	// Creates the singleton for the space station class
	private void initInstance() {
		// The first instance becomes the singleton. A later instance destroys its own GameObject.
		if (Instance == null){
			Instance = this;
		} else if (Instance != this) {
			Destroy(this.gameObject);
		}
	}

	// For now sets the OnTriggerActivated listener to all of the Triggers
	private void initTriggers() {
		// Every trigger is switched on and shares one listener, so the handler cannot tell which
		// trigger fired.
		for(int i = 0; i < this.triggers.Length; i++) {
			// Makes sure that every trigger is active
			this.triggers[i].gameObject.SetActive(true);

			// Adds the listener
			this.triggers[i].OnTriggerActivated.AddListener(this.onTriggerActivated);
		}
	}

	// Returns the index of the trigger that is still active, -1 if all Triggers are not active
	private int getActiveTriggerIndex() {
		// The handler treats the first still-active trigger as the one just entered, so triggers
		// are expected to fire in array order.
		for (var i = 0; i < this.triggers.Length; i++) {
			if (this.triggers[i].gameObject.activeSelf) {
				return i;
			}
		}

		// Not found
		return -1;
	}

	// Deactivates the trigger with the provided index
	private void deactivateTrigger(int index) {
		for (var i = 0; i < this.triggers.Length; i++) {
			if (i == index) {
				// An inactive trigger gets no more collisions, so it cannot fire again.
				this.triggers[i].gameObject.SetActive(false);
			}
		}
	}

	// Called when any of the triggers are triggered
	private void onTriggerActivated() {
		// Gets the trigger that should be disabled and removed after it is activated
		int indexToRemove = this.getActiveTriggerIndex();

		// Index 0 starts the ground enemies and spawns one at once. Index 1 stops them and wakes
		// the tripod. Any other index, including -1, only deactivates, and -1 matches no trigger.
		switch (indexToRemove) {
			// Trigger on droneArea 
			case 0:
				// Logs
				Analytics.CustomEvent("EnemyTrigger", new Dictionary<string, object> {
					{ "playTime", Time.realtimeSinceStartup }
				});

				this.GroundEnemyManager.IsActive = true;
				this.GroundEnemyManager.InstantiateEnemyAtRandomPoint();
				break;

			// Trigger on PreTripodArea
			case 1:
				// Logs
				Analytics.CustomEvent("TripodTrigger", new Dictionary<string, object> {
					{ "playTime", Time.realtimeSinceStartup }
				});

				this.GroundEnemyManager.IsActive = false;
				this.Tripod.Activate();
				break;
			default:
				break;
		}

		// Deactivates the first active trigger it finds
		this.deactivateTrigger(indexToRemove);
	}

    // Update is called once per frame
    void Update () {

    }

    public void PlayTrigger()
    {
        this.SoundManager.PlayTrigger();
    }

    public void PlayDoor()
    {
        this.SoundManager.PlayDoor();
    }

    public void PlayWrong()
    {
        this.SoundManager.PlayWrong();
    }

    public void StartNormalSoundtrack()
    {
        // AudioClips names the tracks by their order in GameSoundtracks.
        this.SoundManager.PlayGameSoundtrack((int)AudioClips.Normal);
    }

    public void StartDangerSoundtrack()
    {
        this.SoundManager.PlayGameSoundtrack((int)AudioClips.Danger);
    }

    public void ActivateDrones()
    {   
        // Logs
		Analytics.CustomEvent("DronesActivated", new Dictionary<string, object> {
			{ "playTime", Time.realtimeSinceStartup }
		});

        this.StartDangerSoundtrack();
        this.DroneEnemyManager.IsActive = true;
    }

    public void ActivateGroundEnemies()
    {
        this.GroundEnemyManager.IsActive = true;
    }

    public void LogGreenLightDoorOpen()
    {
        // Logs
        Analytics.CustomEvent("GreenLightDoorOpen", new Dictionary<string, object> {
            { "playTime", Time.realtimeSinceStartup }
        });
    }

	public void LogGreenLightDoorOpenByKillingEnemies()
	{
		// Logs
		Analytics.CustomEvent("LogGreenLightDoorOpenByKillingEnemies", new Dictionary<string, object> {
			{ "playTime", Time.realtimeSinceStartup }
		});
	}

    public void LogTutorialPanelActivated()
    {
        // Logs
        Analytics.CustomEvent("TutorialPanelActivated", new Dictionary<string, object> {
            { "playTime", Time.realtimeSinceStartup }
        });
    }

    public void LogPlayerMoved()
    {
		// Logs
		Analytics.CustomEvent("PlayerMoved", new Dictionary<string, object> {
			{ "playTime", Time.realtimeSinceStartup }
		});
    }

    public void LogPlayerEnteredSecondPart()
    {
        // Logs
        Analytics.CustomEvent("PlayerEnteredSecondPart", new Dictionary<string, object> {
            { "playTime", Time.realtimeSinceStartup }
        });
    }

    public void LogPlayerActivatedEscapePodPanel()
    {
        // Logs
        Analytics.CustomEvent("PlayerActivatedEscapePodPanel", new Dictionary<string, object> {
            { "playTime", Time.realtimeSinceStartup }
        });
    }

    public void LogPlayerEnteredEscapePodRoom()
    {
        // Logs
        Analytics.CustomEvent("PlayerEnteredEscapePodRoom", new Dictionary<string, object> {
            { "playTime", Time.realtimeSinceStartup }
        });
    }

    public void TripodKilled()
    {
        // Opens door 1 and goes back to the normal soundtrack once the tripod dies.
        this.DoorsManager.OpenDoor(1);
        this.StartNormalSoundtrack();
    }

    public void TripodActivted()
    {
        this.StartDangerSoundtrack();

        // Logs
        Analytics.CustomEvent("TripodActivated", new Dictionary<string, object> {
			{ "playTime", Time.realtimeSinceStartup }
        });
    }
}
