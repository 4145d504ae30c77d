/*
 * Tracks damage from laser hits as a 0 to 1 value shown as DamageOverlay's alpha: each hit adds
 * 0.125, and once three seconds pass without a hit one step heals every three seconds. At 1 the
 * player dies, losing movement and the child Gun, and the menu scene loads three seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class Player : VRPlayer
{
    public Image DamageOverlay;
    public float DamageTaken = 0;
    public bool IsDead = false;

    private float healTimer;

    // Use this for initialization
    void Start()
    {
        base.Start();
        Cursor.visible = false;

        if (DamageOverlay != null)
        {
            DamageOverlay.canvasRenderer.SetAlpha(DamageTaken);
        }
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
        if (IsDead == false)
        {
            // healTimer marks the last hit or heal: two hits bring damage to 0.25, which drops to
            // 0.125 three seconds later and to 0 after three more.
            if (DamageTaken > 0 && (Time.time - healTimer) >= 3)
            {
                healTimer = Time.time;
                DamageTaken -= 0.125f;
                // update Damage visualizer overlay
                if (DamageOverlay != null)
                {
                    DamageOverlay.canvasRenderer.SetAlpha(DamageTaken);
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Laser" && IsDead == false)
        {
            healTimer = Time.time;
            DamageTaken += 0.125f;

            // update Damage visualizer overlay
            if (DamageOverlay != null)
            {
                DamageOverlay.canvasRenderer.SetAlpha(DamageTaken);
            }

            Analytics.CustomEvent("PlayerWasHit", new Dictionary<string, object>
                {
                    { "playerDamageTaken", this.DamageTaken }
                });

            // Eight hits without healing reach 1.0 and kill the player; IsDead then blocks further
            // hits and healing.
            if (DamageTaken >= 1)
            {
                Analytics.CustomEvent("PlayerWasKilled", new Dictionary<string, object>{});
                die();
            }
        }
    }

    void RestartGame()
    {
        SceneManager.LoadSceneAsync("MenuScene");
    }

    void die()
    {
        DisableMoving();
        IsDead = true;
        GetComponentInChildren<Gun>().Deactivate();
        Invoke("RestartGame", 3);
    }
}
