/*
 * Menu actions that start loading the SpaceStation or Arena scene asynchronously, log the choice
 * to analytics and swap the mission and arena panels for a loading panel; isLoadingScene turns any
 * later selection into a no-op.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {
    public GameObject LoadingPanel;
    public GameObject MissionPanel;
    public GameObject ArenaPanel;

    private bool isLoadingScene = false;

	// Use this for initialization
	void Start () {
        Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void StartMission()
    {
        if (isLoadingScene)
            return;

        Analytics.CustomEvent("PlayerSelectedSpaceStation", new Dictionary<string, object>{});
        SceneManager.LoadSceneAsync("SpaceStation");
        showLoadingPanel();
        // The flag is never cleared here; the loaded scene replaces this menu.
        isLoadingScene = true;
    }

    public void StartArena()
    {
        if (isLoadingScene)
            return;

        Analytics.CustomEvent("PlayerSelectedArena", new Dictionary<string, object>{});
        SceneManager.LoadSceneAsync("Arena");
        showLoadingPanel();
        isLoadingScene = true;
    }

    void showLoadingPanel()
    {
        MissionPanel.SetActive(false);
        ArenaPanel.SetActive(false);
        LoadingPanel.SetActive(true);
    }
}
