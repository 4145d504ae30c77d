/*
 * Moves a laser bolt forward at Speed through its rigidbody, destroys it on touching any trigger,
 * and zeroes or restores its velocity on Pause and Resume.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Laser : MonoBehaviour, IPause
{
    public float Speed = 10;

    new Rigidbody rigidbody;

    // Use this for initialization
    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
        rigidbody.velocity = transform.forward * Speed;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        Destroy(this.gameObject);
    }

    public void Pause()
    {
        rigidbody.velocity = Vector3.zero;
    }

    public void Resume()
    {
        // Velocity is rebuilt from the current forward direction and Speed.
        rigidbody.velocity = transform.forward * Speed;
    }
}
