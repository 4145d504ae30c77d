/*
 * Walks scenes through the mission's story, its doors and buddy, gaze triggers and buttons, the
 * intro screen, the menu, pausing, gamepads and the escape pod, all through the test host's Game
 * and Engine helpers. The helpers below place the player at a depth on the corridor and let a
 * frame run, send a gaze to a named object and hold it for a time, and read the sound manager and
 * the active scene name. Tests assert on components and on the log that Game.Events gathers,
 * counted with Times.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Mission flow, doors, buddy, gaze, intro, menu, pause, gamepad, escape pod.</summary>
public class FlowTests
{
    /// <summary>
    /// Teleports the player to a point on the z axis and runs a tenth of a second so that triggers
    /// at that point can react.
    /// </summary>
    static void stepInto(Player player, float z)
    {
        player.transform.position = new Vector3(0, 1, z);
        Game.Run(0.1f);
    }

    static void gaze(string name, float seconds)
    {
        // DontRequireReceiver keeps the message from failing on an object that has no handler for
        // it.
        GameObject.Find(name).SendMessage("OnGazeEnter", SendMessageOptions.DontRequireReceiver);
        Game.Run(seconds);
    }

    static SoundManager sounds => Game.Find<SoundManager>();

    static string scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MissionFlowsFromTheFirstTriggerToTheTripodsDeath()
    {
        Player player = Game.Station();
        Assert.Equal("NormalSoundtrack", sounds.gameSoundtrack.clip.name);
        Assert.True(sounds.gameSoundtrack.isPlaying);
        var manager = Game.Find<SpaceStationManager>();
        string printed = Game.Events(() =>
        {
            // Stepping back and forth between 0 and 2 must not log the first trigger twice.
            stepInto(player, 2);
            stepInto(player, 0);
            stepInto(player, 2);
            stepInto(player, 6);
            Assert.True(manager.GroundEnemyManager.IsActive);
            Assert.Equal(1, Game.Count<GroundEnemy>());
            // Depth 25 starts the drones; by 55 the ground spawns have stopped and the danger
            // soundtrack plays.
            stepInto(player, 25);
            Assert.True(manager.DroneEnemyManager.IsActive);
            stepInto(player, 40);
            stepInto(player, 55);
            Assert.False(manager.GroundEnemyManager.IsActive);
            Assert.Equal("DangerSoundtrack", sounds.gameSoundtrack.clip.name);
            // Ten hits kill the tripod, which ends the mission: each of the eight logs appears
            // once, the second door opens and the normal soundtrack is back.
            Game.Hit(manager.Tripod, 10);
        });
        foreach (string logged in new[] { "PlayerMoved", "EnemyTrigger", "CreatedNewEnemy", "DronesActivated",
            "PlayerEnteredSecondPart", "TripodTrigger", "TripodActivated", "TripodKilled" })
            Assert.Equal(1, printed.Times(logged));
        Assert.True(manager.DoorsManager.Doors[1].isDoorOpen);
        Assert.Equal("NormalSoundtrack", sounds.gameSoundtrack.clip.name);
    }

    [Fact]
    public void TriggersAreTakenInArrayOrderIgnoreAWalkingEnemyAndOnlyPlayerTriggersAskForThePlayer()
    {
        Player player = Game.Station();
        // The tripod is woken at once, so in five seconds it walks below z 54 through trigger
        // zones that must not react to it.
        Game.Find<SpaceStationManager>().Tripod.Activate();
        string printed = Game.Events(() =>
        {
            Game.Run(5);
            Assert.True(Game.Find<SpaceStationManager>().Tripod.transform.position.z < 54);
            Assert.NotNull(GameObject.Find("DroneAreaTrigger"));
            // Hits on the trigger objects activate no drones, and the pre-tripod trigger removes
            // the drone area trigger; stepping to 55 afterwards logs the enemy trigger once and
            // the tripod trigger not at all.
            Game.Hit(GameObject.Find("DronesTrigger").transform);
            Game.Hit(GameObject.Find("PreTripodTrigger").transform);
            Assert.Null(GameObject.Find("DroneAreaTrigger"));
            stepInto(player, 55);
        });
        Assert.Equal(0, printed.Times("DronesActivated"));
        Assert.Equal(1, printed.Times("EnemyTrigger"));
        Assert.Equal(0, printed.Times("TripodTrigger"));
    }

    [Fact]
    public void DoorsRiseAndHideThenComeBackDownWithOneSoundPerOpening()
    {
        Game.Station();
        var doors = Game.Find<DoorsManager>();
        Transform door = doors.Doors[0].Door;
        // Three calls but only two door sounds: the second OpenDoor plays none.
        doors.OpenDoor(0);
        doors.OpenDoor(0);
        Game.Run(2);
        // Two seconds in the door has risen to about y 2; by 3.6 seconds it is at 3.5 and hidden.
        Assert.Equal(2, door.position.y, 1);
        Game.Run(1.6f);
        Assert.False(door.gameObject.activeSelf);
        Assert.Equal(3.5f, door.position.y, 1);

        // Closing shows the door again at once and brings it back to the floor within four
        // seconds.
        doors.CloseDoor(0);
        Game.Run(0.1f);
        Assert.True(door.gameObject.activeSelf);
        Assert.True(door.position.y < 3.5f);
        Game.Run(4);
        Assert.InRange(door.position.y, -0.02f, 0);
        Assert.Equal(2, sounds.gameEffects.oneShots.FindAll(clip => clip == sounds.DoorAudio).Count);
    }

    [Fact]
    public void BuddyTalksHidesOnItsButtonFollowsAndWalksToAPoint()
    {
        Player player = Game.Station();
        Buddy buddy = Game.Find<Buddy>();
        BuddyCanvas canvas = buddy.BuddyCanvas;
        // An empty button text hides the buddy's button, and a non-empty one shows it with that
        // label and starts the buddy's audio.
        buddy.TalkToPlayer("Over here", "");
        Assert.Equal("Over here", canvas.BuddyText.text);
        Assert.False(canvas.BuddyButton.gameObject.activeSelf);
        buddy.TalkToPlayer("Ready?", "Go");
        Assert.True(canvas.BuddyButton.gameObject.activeSelf);
        Assert.Equal("Go", canvas.BuddyButton.ButtonText.text);
        Assert.True(buddy.GetComponent<AudioSource>().isPlaying);

        // Gazing at the button for 2.1 seconds hides the whole canvas and plays the trigger sound.
        gaze("BuddyButton", 2.1f);
        Assert.False(canvas.gameObject.activeSelf);
        Assert.Contains(sounds.TriggerAudio, sounds.gameEffects.oneShots);

        buddy.GoAfterPlayer();
        player.transform.position = new Vector3(0, 1, -20);
        Game.Run(8);
        // Following, the buddy stops 2.9 to 3 units from the player; sent to a point, it ends
        // exactly on it.
        Assert.InRange(Vector3.Distance(buddy.transform.position, player.transform.position), 2.9f, 3);
        buddy.GoToPosition(new Vector3(5, 1, 5));
        Game.Run(10);
        Assert.Equal(new Vector3(5, 1, 5), buddy.transform.position);
    }

    [Fact]
    public void GazeTriggerFiresOnceAfterTriggerTimeAndSwitchesTextColours()
    {
        Game.Load("MenuScene");
        Game.Run(0.1f);
        var text = Game.Named<ChangeTextColor>("MissionPanel");
        string printed = Game.Events(() =>
        {
            // The first gaze is held 2.9 seconds and then left, so the trigger must not fire from
            // it; leaving restores the default colour.
            gaze("MissionPanel", 2.9f);
            Assert.Equal(text.HighlightColor, text.MyText.color);
            GameObject.Find("MissionPanel").SendMessage("OnGazeExit", SendMessageOptions.DontRequireReceiver);
            Assert.Equal(text.DefaultColor, text.MyText.color);
            // The second gaze starts from zero again: at 2.9 seconds there is still no player, and
            // 0.2 more fires the trigger once and loads the station.
            gaze("MissionPanel", 2.9f);
            Assert.Equal(0, Game.Count<Player>());
            Game.Run(0.2f);
        });
        Assert.Equal(1, printed.Times("Panel Activated"));
        Assert.Equal(1, printed.Times("PlayerSelectedSpaceStation"));
        Assert.Equal("SpaceStation", scene);
    }

    [Fact]
    public void DefaultButtonFillsOverLoadTimeAndALeftGazeResets()
    {
        Game.Station();
        var next = Game.Named<DefaultButton>("NextButton");
        int clicks = 0;
        next.OnGazeClick.AddListener(() => clicks++);
        gaze("NextButton", 1);
        // Half-filled after one second means a two-second load time.
        Assert.Equal(0.5f, next.ButtonLoadingImage.fillAmount, 1);
        next.OnGazeExit();
        // The gaze exit resets the fill, so 1.9 seconds of the new gaze give no click; the next
        // two seconds give exactly one and empty the fill again.
        gaze("NextButton", 1.9f);
        Assert.Equal(0, clicks);
        Game.Run(2);
        Assert.Equal(1, clicks);
        Assert.Equal(0, next.ButtonLoadingImage.fillAmount);
    }

    [Fact]
    public void IntroScreenGoesToLoadingOnNextAndBackShowsThePageBefore()
    {
        Game.Station();
        var screen = Game.Find<MainScreen>();
        string welcome = screen.MainText.text;
        Assert.StartsWith("Welcome", welcome);
        // Next hides the screen behind the loading overlay and shows Back, which restores the
        // welcome text and hides itself.
        gaze("NextButton", 2.1f);
        Assert.False(screen.Screen.activeSelf);
        Assert.True(screen.LoadingOverlay.activeSelf);
        Assert.True(screen.BackButton.gameObject.activeSelf);
        screen.BackButton.OnGazeClick.Invoke();
        Assert.Equal(welcome, screen.MainText.text);
        Assert.False(screen.BackButton.gameObject.activeSelf);
        // One trigger sound for Next and one for Back.
        Assert.Equal(2, sounds.gameEffects.oneShots.FindAll(clip => clip == sounds.TriggerAudio).Count);
    }

    [Fact]
    public void MenuLoadsTheFirstChoiceOnlyBehindTheLoadingPanel()
    {
        Game.Load("MenuScene");
        Game.Run(0.1f);
        var menu = Game.Find<MenuManager>();
        string printed = Game.Events(() =>
        {
            // Both choices in one frame: only the first counts, so the mission never starts and
            // the arena loads after a single frame.
            menu.StartArena();
            menu.StartMission();
            Assert.True(menu.LoadingPanel.activeSelf);
            Assert.False(menu.MissionPanel.activeSelf);
            Assert.False(menu.ArenaPanel.activeSelf);
            Game.Run(Game.Frame);
        });
        Assert.Equal(0, printed.Times("PlayerSelectedSpaceStation"));
        Assert.Equal("Arena", scene);
    }

    [Fact]
    public void PauseFreezesTheGameInThePauseRoomAndTogglesBack()
    {
        Player player = Game.Station();
        Engine.PressButton("Fire1");
        Game.Run(0.5f);
        Laser laser = Game.Find<Laser>();
        Vector3 flying = laser.transform.position, standing = player.transform.position;
        var pause = Game.Find<PauseMenuEnvironment>();
        // While paused the laser stays put, the player waits in the pause room, and Fire1 adds no
        // laser.
        pause.TogglePauseState();
        Game.Run(1.5f);
        Assert.Equal(flying, laser.transform.position);
        Assert.True(pause.PauseRoom.activeSelf);
        Assert.Equal(pause.PlayerTransformInMenu.position, player.transform.position);
        Engine.PressButton("Fire1");
        Game.Run(0.1f);
        Assert.Equal(1, Game.Count<Laser>());

        // Unpausing lets the laser fly again and puts the player back where they stood.
        pause.TogglePauseState();
        Game.Run(0.1f);
        Assert.NotEqual(flying, laser.transform.position);
        Assert.False(pause.PauseRoom.activeSelf);
        Assert.Equal(standing, player.transform.position);
    }

    [Fact]
    public void PausingTheArenaOnAShotFreezesTheTripodCreatorAndTheRoomsExitLoadsTheMenuOnce()
    {
        Game.Load("Arena");
        Game.Find<TripodCreator>().TripodCreationInterval = 2;
        Game.Run(1);
        // Fire and pause on the same frame: after 3 seconds the room is shown and no tripod has
        // come, though the creator's interval is 2.
        Engine.PressButton("Fire1");
        Engine.PressKey(KeyCode.P);
        Game.Run(3);
        var pause = Game.Find<PauseMenuEnvironment>();
        Assert.True(pause.PauseRoom.activeSelf);
        Assert.Equal(0, Game.Count<Tripod>());

        // The exit panel is hooked to Exit here, and one gaze must log one exit and one menu load.
        Game.Named<GazeTrigger>("ExitPanel").OnGazeTrigger.AddListener(pause.Exit);
        string printed = Game.Events(() => gaze("ExitPanel", 3.1f));
        Assert.Equal(1, printed.Times("PlayerExitFromPauseMenu"));
        Assert.Equal(1, printed.Times("Scene loaded: MenuScene"));
        Assert.Equal("MenuScene", scene);
    }

    [Fact]
    public void GamepadButtonsRaiseTheirEventsAndThePromptFollowsTheGamepads()
    {
        Game.Load("MenuScene");
        Game.Run(0.1f);
        GameObject prompt = Game.Find<GamepadFinder>().GamepadConnectionCanvas;
        Assert.True(prompt.activeSelf);
        // A connected gamepad hides the prompt within a second; after it is gone the prompt stays
        // hidden at 2.5 seconds and is back by 3.1.
        Engine.SetJoysticks("Gamepad");
        Game.Run(1);
        Assert.False(prompt.activeSelf);
        Engine.SetJoysticks();
        Game.Run(2.5f);
        Assert.False(prompt.activeSelf);
        Game.Run(0.6f);
        Assert.True(prompt.activeSelf);

        Game.Station();
        var pause = Game.Find<PauseMenuEnvironment>();
        string printed = Game.Events(() =>
        {
            // Over these five key presses only one pause and one resume may be logged.
            Engine.PressKey(KeyCode.JoystickButton10);
            Game.Run(0.1f);
            Engine.PressKey(KeyCode.JoystickButton0);
            Engine.PressKey(KeyCode.JoystickButton1);
            Game.Run(0.1f);
            Engine.PressKey(KeyCode.JoystickButton1);
            Game.Run(0.1f);
            Engine.PressKey(KeyCode.P);
            Game.Run(0.1f);
        });
        Assert.Equal(1, printed.Times("GamePaused"));
        Assert.Equal(1, printed.Times("GameResumed"));
    }

    [Fact]
    public void EscapePodSeatsThePlayerLaunchesAndReturnsToTheMenu()
    {
        Player player = Game.Station();
        var pod = Game.Find<EscapePod>();
        Vector3 seat = pod.PlayerPosition.position;
        string printed = Game.Events(() =>
        {
            // Reaching the pod seats the player, hides the boundaries panel, removes the gun and
            // starts the pod moving past z 100.
            stepInto(player, 99.5f);
            Assert.Equal(seat, player.transform.position);
            Assert.False(pod.BoundareisPanel.activeSelf);
            Assert.Null(GameObject.Find("Gun"));
            Assert.True(pod.transform.position.z > 100);
            // A held forward axis must not move the seated player; the menu comes between 14.8 and
            // 15 seconds.
            Engine.SetAxis("Vertical", 1);
            Game.Run(14.8f);
            Assert.Equal(seat, player.transform.position);
            Game.Run(0.2f);
        });
        Assert.Equal(1, printed.Times("EnterEscapePod"));
        Assert.Equal(1, printed.Times("FinishedFirstScene"));
        Assert.Equal("MenuScene", scene);
    }
}
