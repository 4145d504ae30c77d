/*
 * Steers a rigidbody ship toward Player each frame, holding it still when too far or too near.
 */
using UnityEngine;

public class EnemyShip : MonoBehaviour
{
    public Transform Player;
    public float MaxDist = 100;
    public float MinDist = 10;
    public float Speed = 1;

    Rigidbody mRigidbody;

    void Start()
    {
        mRigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        float dist = Vector3.Distance(transform.position, this.Player.position);

        // With the defaults, at 50 units the ship turns and flies at Speed; at 5 units it only
        // turns, and at 150 it stops without turning.
        if (dist > MaxDist)
        {
            mRigidbody.velocity = Vector3.zero;
        }
        else if (dist < MinDist)
        {
            transform.LookAt(Player.position);
            mRigidbody.velocity = Vector3.zero;
        }
        else
        {
            transform.LookAt(Player.transform.position);
            mRigidbody.velocity = transform.forward * Speed;
        }
    }
}
