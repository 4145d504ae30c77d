/*
 * Adds a pause room to pause handling: pausing shows it and moves Player to PlayerTransformInMenu
 * after saving the gameplay position and rotation, resuming puts the player back and hides it, and
 * Exit loads the menu scene once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class PauseMenuEnvironment : PauseManager
{
    public Transform Player;
    public Transform PlayerTransformInMenu;
    public GameObject PauseRoom;

    private Vector3 playerPositionOnGameplay;
    private Quaternion playerRotationOnGameplay;
    private bool isLoading;

    public void Exit()
    {
        // isLoading blocks repeat exits while the menu scene loads; it is never reset here.
        if (isLoading)
            return;

        Analytics.CustomEvent("PlayerExitFromPauseMenu", new Dictionary<string, object> { });
        isLoading = true;
        SceneManager.LoadSceneAsync("MenuScene");
    }

    public override void PauseGame()
    {
        base.PauseGame();

        PauseRoom.SetActive(true);
        TeleportPlayerToPauseMenu();
    }

    public override void ResumeGame()
    {
        base.ResumeGame();

        // Resume relies on the pose saved by TeleportPlayerToPauseMenu, so the two teleports must
        // run in pause-then-resume order.
        TeleportPlayerToGameplay();
        PauseRoom.SetActive(false);
    }

    public void TeleportPlayerToPauseMenu()
    {
        playerPositionOnGameplay = Player.position;
        playerRotationOnGameplay = Player.rotation;
        setPlayerTransform(Player.transform, PlayerTransformInMenu.position, PlayerTransformInMenu.rotation);
    }

    public void TeleportPlayerToGameplay()
    {
        setPlayerTransform(Player.transform, playerPositionOnGameplay, playerRotationOnGameplay);
    }

    void setPlayerTransform(Transform player, Vector3 position, Quaternion rotation)
    {
        player.position = position;
        player.rotation = rotation;
    }
}
