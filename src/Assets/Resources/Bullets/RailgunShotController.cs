using UnityEngine;

public class RailgunShotController : BulletController
{
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        destroyOnCollision = false;
        m = this.GetComponent<Renderer>().material;
        m.color = bulletColor;
    }

    /// <summary>
    /// Velocity is reset every step. destroyOnCollision is false, so most hits leave the shot
    /// alive.
    /// </summary>
    void FixedUpdate()
    {
        rb.velocity = transform.forward * getBulletSpeed();
    }
}
