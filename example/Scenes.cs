// The host's part: the game's scenes, built from the scripts as the editor's scene files would hold them.
// Art is blank: named AudioClips, plain Images and Texts, sphere colliders. Everything walks at y = 1;
// trigger zones lie under the floor (y = -0.5), so the player's body reaches them and shots pass above.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene method makes its objects through Make and Add, then fills the scripts' public fields
/// and event listeners by hand. A reference that a script needs and that is not set here stays
/// null. Public events and arrays start out empty because AddComponent fills them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program installs this method as Engine.BuildScene. Any name other than the three listed
    /// builds no objects, and no error is raised.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "MenuScene")
            MenuScene();
        else if (scene == "SpaceStation")
            SpaceStation();
        else if (scene == "Arena")
            Arena();
    }

    public static void MenuScene()
    {
        var menu = Add<MenuManager>("MenuManager", Vector3.zero);
        // Each panel's gaze trigger calls back into the menu manager: the left panel (x -2) calls
        // StartMission and the right panel (x 2) calls StartArena.
        menu.MissionPanel = Panel("MissionPanel", new Vector3(-2, 1.6f, 4), menu.StartMission);
        menu.ArenaPanel = Panel("ArenaPanel", new Vector3(2, 1.6f, 4), menu.StartArena);
        // Spinner returns the overlay component, but the menu keeps the overlay's GameObject. The
        // next line switches that object off, so the loading panel starts hidden.
        menu.LoadingPanel = Spinner("LoadingPanel", new Vector3(0, 1.6f, 4), null).gameObject;
        menu.LoadingPanel.SetActive(false);
        var finder = Add<GamepadFinder>("GamepadFinder", Vector3.zero);
        finder.GamepadConnectionCanvas = Make("GamepadConnectionCanvas", new Vector3(0, 1, 3), finder.transform);
    }

    public static void SpaceStation()
    {
        Player player = Player(new Vector3(0, 1, 0));
        var sounds = Add<SoundManager>("SoundManager", Vector3.zero);
        sounds.GameSoundtracks = new[] { new AudioClip("NormalSoundtrack"), new AudioClip("DangerSoundtrack") };
        sounds.TriggerAudio = new AudioClip("Trigger");
        sounds.DoorAudio = new AudioClip("Door");
        sounds.WrongAudio = new AudioClip("Wrong");
        // GetComponent takes the first AudioSource already on the object, or null if there is
        // none, and the next line adds another. If the two lines were swapped and the object had
        // no earlier source, both fields would get the same source.
        sounds.gameSoundtrack = sounds.GetComponent<AudioSource>();
        sounds.gameEffects = sounds.gameObject.AddComponent<AudioSource>();

        var station = Add<SpaceStationManager>("SpaceStationManager", Vector3.zero);
        station.SoundManager = sounds;
        station.player = player;

        var ground = Add<GroundEnemiesManager>("GroundEnemiesManager", Vector3.zero);
        // The template enemy is built inactive and with no target, so FindObjectsOfType and
        // GameObject.Find pass over it. Only the manager's EnemyPrefab field reaches it.
        ground.EnemyPrefab = Enemy<GroundEnemy>("GroundEnemy", Vector3.zero, false, 3, null).gameObject;
        // The spawn points are children of their manager. The ground points lie at z 30 and 35,
        // past Gate0 at z 20, and the drone points lie at z 45 and 60.
        ground.SpawnPositions = Points(ground.transform, new Vector3(12, 1, 30), new Vector3(-12, 1, 35));
        ground.Player = player.transform;
        var drones = Add<EnemiesManager>("DroneManager", Vector3.zero);
        drones.EnemyPrefab = Enemy<Drone>("Drone", Vector3.zero, false, 2, null).gameObject;
        drones.SpawnPositions = Points(drones.transform, new Vector3(10, 1, 60), new Vector3(-10, 1, 45));
        drones.Player = player.transform;
        station.GroundEnemyManager = ground;
        station.DroneEnemyManager = drones;

        var doors = Add<DoorsManager>("DoorsManager", Vector3.zero);
        doors.Doors = new[] { Gate("Gate0", new Vector3(0, 0, 20)), Gate("Gate1", new Vector3(0, 0, 80)) };
        station.DoorsManager = doors;
        // A UnityEvent runs its listeners in the order they were added, so the kill is logged
        // before Doors[0], Gate0, opens.
        ground.KillsEvent.AddListener(station.LogGreenLightDoorOpenByKillingEnemies);
        ground.KillsEvent.AddListener(() => doors.OpenDoor(0));

        Tripod tripod = Enemy<Tripod>("Tripod", new Vector3(0, 1, 70), true, 10, player.transform);
        tripod.TripodWalking = new AudioClip("TripodWalking");
        tripod.TripodActivated.AddListener(station.TripodActivted);
        tripod.TripodDestroyed.AddListener(station.TripodKilled);
        station.Tripod = tripod;

        // Only these two Trigger zones, at z 6 and 55, are kept in station.triggers. The
        // PlayerTrigger zones below are reached only through their listeners.
        station.triggers = new[] { Zone<Trigger>("DroneAreaTrigger", 6), Zone<Trigger>("PreTripodTrigger", 55) };
        foreach (Trigger trigger in station.triggers)
            trigger.ActivateOnce = true;
        Zone<PlayerMovedTrigger>("PlayerMovedTrigger", 2);
        Zone<PlayerTrigger>("DronesTrigger", 25).OnTriggerActivated.AddListener(station.ActivateDrones);
        Zone<PlayerTrigger>("SecondPartTrigger", 40).OnTriggerActivated.AddListener(station.LogPlayerEnteredSecondPart);
        Zone<PlayerTrigger>("EscapePodRoomTrigger", 90).OnTriggerActivated.AddListener(station.LogPlayerEnteredEscapePodRoom);
        // FindObjectsOfType returns components of active objects only. This loop must therefore
        // run after the three PlayerTrigger zones above exist and while they are active. It sets
        // every active PlayerTrigger in the scene to activate once.
        foreach (PlayerTrigger trigger in Object.FindObjectsOfType(typeof(PlayerTrigger)))
            trigger.ActivateOnce = true;

        // The pod gets a rigidbody, an audio source and a collider of radius 1.5. Its Seat child
        // sits at the pod's own position, while the BoundariesPanel is a root object at z 97.
        var pod = Add<EscapePod>("EscapePod", new Vector3(0, 1, 100));
        pod.gameObject.AddComponent<Rigidbody>();
        pod.gameObject.AddComponent<AudioSource>();
        Sphere(pod.gameObject, 1.5f);
        pod.PlayerPosition = Make("Seat", new Vector3(0, 1, 100), pod.transform).transform;
        pod.BoundareisPanel = Make("BoundariesPanel", new Vector3(0, 1.6f, 97), null);

        var screen = Add<MainScreen>("MainScreen", new Vector3(0, 1.6f, 4));
        screen.Screen = Make("Screen", new Vector3(0, 1.6f, 4), screen.transform);
        screen.MainText = Label("MainText", screen.Screen.transform, "");
        screen.NextButton = Button("NextButton", screen.Screen.transform, "Next");
        screen.BackButton = Button("BackButton", screen.Screen.transform, "Back");
        // The Back button starts switched off, as does the loading overlay built next, which
        // leaves the text and the Next button.
        screen.BackButton.gameObject.SetActive(false);
        screen.LoadingOverlay = Spinner("LoadingOverlay", new Vector3(0, 1.6f, 4), screen.transform).gameObject;
        screen.LoadingOverlay.SetActive(false);

        var buddy = Add<Buddy>("Buddy", new Vector3(3, 1, 2));
        buddy.gameObject.AddComponent<AudioSource>();
        buddy.Animator = buddy.gameObject.AddComponent<Animator>();
        buddy.Player = player;
        buddy.isTutorialMode = false;
        buddy.BuddyCanvas = Add<BuddyCanvas>("BuddyCanvas", new Vector3(3, 2.5f, 2), buddy.transform);
        buddy.BuddyCanvas.BuddyText = Label("BuddyText", buddy.BuddyCanvas.transform, "");
        buddy.BuddyCanvas.BuddyButton = Button("BuddyButton", buddy.BuddyCanvas.transform, "");
        // A gaze click on the main screen's Next button calls the buddy's GoAfterPlayer. This
        // listener is the only link between the screen and the buddy.
        screen.NextButton.OnGazeClick.AddListener(buddy.GoAfterPlayer);

        // Pause builds the pause room and returns its manager. Gamepad then hooks the helper's
        // Button1Pressed to that manager's TogglePauseState, and the arena scene does the same.
        Gamepad(Pause(player));
    }

    public static void Arena()
    {
        Player player = Player(new Vector3(0, 1, 0));
        Transform[] corners = Points(null, new Vector3(15, 1, 15), new Vector3(-15, 1, 15), new Vector3(15, 1, -15), new Vector3(-15, 1, -15));
        var score = Add<ScorePanel>("ScorePanel", new Vector3(0, 3, 5));
        score.ScoreText = Label("ScoreText", score.transform, "0");

        var enemies = Add<RandomEnemiesManager>("RandomEnemiesManager", Vector3.zero);
        enemies.SpawnPositions = corners;
        enemies.EnemyPrefabs = new[]
        {
            Enemy<GroundEnemy>("GroundEnemy", Vector3.zero, false, 3, null).gameObject,
            Enemy<Drone>("Drone", Vector3.zero, false, 2, null).gameObject
        };
        enemies.Player = player.transform;
        // Each spawner's KillsEvent has its own listener, and every invocation of either event
        // adds 1 to the score.
        enemies.KillsEvent.AddListener(() => score.IncrementScore(1));

        var tripods = Add<TripodCreator>("TripodCreator", Vector3.zero);
        tripods.TripodPrefab = Enemy<Tripod>("Tripod", Vector3.zero, false, 10, null).gameObject;
        tripods.Target = player.transform;
        tripods.SpawnPositions = corners;
        tripods.KillsEvent.AddListener(() => score.IncrementScore(1));

        Gamepad(Pause(player));
    }

    /// <summary>The player: a character controller, a head (the main camera) with the damage overlay and the gun, and a body.</summary>
    public static Player Player(Vector3 position)
    {
        GameObject go = Make("Player", position, null);
        // The enemies' shooters get this same tag as their TargetTag in Enemy.
        go.tag = "Player";
        go.AddComponent<CharacterController>().radius = 1;
        var player = go.AddComponent<Player>();
        player.StepAudio = go.AddComponent<AudioSource>();
        player.body = Make("Body", position, go.transform).transform;
        player.head = Make("Head", position + new Vector3(0, 0.6f, 0), go.transform).transform;
        // The stub Camera.main looks for an active Camera on an object tagged MainCamera, so this
        // tag is what makes the head the main camera.
        player.head.gameObject.tag = "MainCamera";
        player.head.gameObject.AddComponent<Camera>();
        player.DamageOverlay = Add<Image>("DamageOverlay", player.head.position, player.head);
        // The gun is a child of the head, placed 1.5 ahead of it along z. It holds an inactive
        // PlayerLaser template.
        var gun = Add<Gun>("Gun", player.head.position + new Vector3(0, 0, 1.5f), player.head);
        gun.LaserPrefab = Laser("PlayerLaser");
        gun.LaserSound = new AudioClip("LaserShot");
        return player;
    }

    /// <summary>An enemy with its health bar, a shooter aiming at the player, a death clip and an inactive explosion.</summary>
    public static T Enemy<T>(string name, Vector3 position, bool active, float life, Transform target) where T : Enemy
    {
        GameObject go = Make(name, position, null);
        go.SetActive(active);
        Sphere(go, 1);
        var enemy = go.AddComponent<T>();
        enemy.Target = target;
        enemy.DeathClip = new AudioClip(name + "Death");
        enemy.FireExplosion = Make("FireExplosion", position, go.transform);
        enemy.FireExplosion.SetActive(false);
        enemy.EnemyHealthbar = Add<Healthbar>("Healthbar", position + new Vector3(0, 1.5f, 0), go.transform);
        // Both health values start at the given life: 3 for a ground enemy, 2 for a drone and 10
        // for a tripod.
        enemy.EnemyHealthbar.MaxLife = enemy.EnemyHealthbar.CurrentLife = life;
        enemy.EnemyHealthbar.Lifebar = Add<Image>("Lifebar", enemy.EnemyHealthbar.transform.position, enemy.EnemyHealthbar.transform);
        // The shooter is a child placed 0.6 up and 1.2 ahead of the enemy. Its laser template is
        // named after the enemy, as in GroundEnemyLaser.
        var shooter = Add<AutomaticLasershooter>("LaserShooter", position + new Vector3(0, 0.6f, 1.2f), go.transform);
        shooter.TargetTag = "Player";
        shooter.LaserPrefab = Laser(name + "Laser");
        shooter.LaserSound = new AudioClip("EnemyLaserShot");
        // LaserShooter is set per subclass. An Enemy of any other type still gets a shooter
        // object, but no field of the enemy refers to it.
        if (enemy is GroundEnemy groundEnemy)
            groundEnemy.LaserShooter = shooter;
        else if (enemy is Drone drone)
            drone.LaserShooter = shooter;
        else if (enemy is Tripod tripod)
            tripod.LaserShooter = shooter;
        return enemy;
    }

    /// <summary>A laser prefab, kept out of play.</summary>
    static GameObject Laser(string name)
    {
        GameObject laser = Make(name, Vector3.zero, null);
        laser.tag = "Laser";
        laser.AddComponent<Laser>();
        Sphere(laser, 0.1f);
        laser.SetActive(false);
        return laser;
    }

    static PauseMenuEnvironment Pause(Player player)
    {
        var pause = Add<PauseMenuEnvironment>("PauseMenu", Vector3.zero);
        pause.Player = player.transform;
        // The pause room is built a hundred units up and switched off. PauseSpot is a separate
        // root object, so it stays active while the room is off.
        pause.PauseRoom = Make("PauseRoom", new Vector3(0, 100, 0), null);
        pause.PauseRoom.SetActive(false);
        pause.PlayerTransformInMenu = Make("PauseSpot", new Vector3(0, 101, 0), null).transform;
        // The exit panel is made at the root and then moved under the room, so it is active only
        // while the room is active.
        Panel("ExitPanel", new Vector3(0, 101.6f, 3), pause.Exit).transform.parent = pause.PauseRoom.transform;
        return pause;
    }

    static void Gamepad(PauseMenuEnvironment pause) =>
        Add<GamepadInputHelper>("GamepadInputHelper", Vector3.zero).Button1Pressed.AddListener(pause.TogglePauseState);

    /// <summary>
    /// Each panel is a gaze trigger labelled with its own name. Entering the gaze turns the text
    /// yellow, leaving turns it white again, and the gaze trigger calls choose.
    /// </summary>
    static GameObject Panel(string name, Vector3 position, UnityEngine.Events.UnityAction choose)
    {
        var gaze = Add<GazeTrigger>(name, position);
        var color = gaze.gameObject.AddComponent<ChangeTextColor>();
        color.MyText = Label(name + "Text", gaze.transform, name);
        color.HighlightColor = new Color(1, 1, 0);
        color.DefaultColor = new Color(1, 1, 1);
        gaze.OnGazeTrigger.AddListener(choose);
        gaze.OnEnterEvent.AddListener(color.HighlightText);
        gaze.OnExitEvent.AddListener(color.NormalText);
        return gaze.gameObject;
    }

    static LoadingOverlay Spinner(string name, Vector3 position, Transform parent)
    {
        var overlay = Add<LoadingOverlay>(name, position, parent);
        // Passing RectTransform in the component list gives the image a RectTransform in place of
        // the plain Transform, which the cast below relies on.
        var image = new GameObject("LoadingImage", typeof(RectTransform), typeof(Image));
        image.transform.parent = overlay.transform;
        overlay.LoadingImage = (RectTransform)image.transform;
        return overlay;
    }

    static DefaultButton Button(string name, Transform parent, string text)
    {
        var button = Add<DefaultButton>(name, parent.position, parent);
        button.ButtonLoadingImage = button.gameObject.AddComponent<Image>();
        button.ButtonText = Label(name + "Text", button.transform, text);
        return button;
    }

    static Gate Gate(string name, Vector3 position)
    {
        var gate = Add<Gate>(name, position);
        gate.Door = Make(name + "Door", position, gate.transform).transform;
        return gate;
    }

    /// <summary>A floor zone the player's body reaches, under the shots' line.</summary>
    static T Zone<T>(string name, float z) where T : Component
    {
        GameObject zone = Make(name, new Vector3(0, -0.5f, z), null);
        Sphere(zone, 1);
        return zone.AddComponent<T>();
    }

    /// <summary>
    /// Names restart at SpawnPoint0 on each call, so several objects can share a name.
    /// GameObject.Find then returns the earliest made active one.
    /// </summary>
    static Transform[] Points(Transform parent, params Vector3[] positions)
    {
        var points = new Transform[positions.Length];
        for (int i = 0; i < positions.Length; i++)
            points[i] = Make("SpawnPoint" + i, positions[i], parent).transform;
        return points;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var label = Add<Text>(name, parent.position, parent);
        label.text = text;
        return label;
    }

    static Collider Sphere(GameObject go, float radius)
    {
        var sphere = go.AddComponent<Collider>();
        sphere.radius = radius;
        return sphere;
    }

    static T Add<T>(string name, Vector3 position, Transform parent = null) where T : Component =>
        Make(name, position, parent).AddComponent<T>();

    /// <summary>
    /// Every object in the scenes is made here. With a null parent it is a root object, whose
    /// activeInHierarchy depends on its own flag only.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }
}
