using UnityEngine;

public class ShotgunShotController : ChargeBulletController
{
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        destroyOnCollision = true;
        m = this.GetComponent<Renderer>().material;
        m.color = bulletColor;
    }

    void FixedUpdate()
    {
        // Charge adds to the base speed. For example, speed 20 with charge 5 moves at 25.
        rb.velocity = transform.forward * (getBulletSpeed() + getChargeSpeed());
    }
}
