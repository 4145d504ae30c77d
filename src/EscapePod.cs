/*
 * Ends the scene when the player enters the pod's trigger: it logs analytics, plays the pod sound,
 * hides the boundaries panel and the object named "Gun", locks the player inside the pod, sets the
 * pod drifting, then loads the menu scene fifteen seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class EscapePod : MonoBehaviour
{
    public Transform PlayerPosition;
    public GameObject BoundareisPanel;

    AudioSource audioSource;
    Rigidbody m_rigidbody;


    // Use this for initialization
    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Analytics.CustomEvent("EnterEscapePod", new Dictionary<string, object>
            {
                { "playTime", Time.realtimeSinceStartup }
            });

            audioSource.Play();

            BoundareisPanel.SetActive(false);

            Player player = other.gameObject.GetComponent<Player>();
            player.DisableMoving();

            GameObject.Find("Gun").SetActive(false);

            // Disabling the CharacterController before writing the position lets the teleport
            // hold, because an enabled controller can overwrite a direct position change.
            CharacterController characterController = player.GetComponent<CharacterController>();
            characterController.enabled = false;
            player.transform.position = PlayerPosition.position;

            m_rigidbody.velocity = (Vector3.forward * 2);
            // RestartGame is called by name through Invoke, so renaming that method breaks this
            // call without a compile error.
            Invoke("RestartGame", 15);
        }
    }

    void RestartGame()
    {
        Analytics.CustomEvent("FinishedFirstScene", new Dictionary<string, object>{});
        SceneManager.LoadSceneAsync("MenuScene");
    }
}
