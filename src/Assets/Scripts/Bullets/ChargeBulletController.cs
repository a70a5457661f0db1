/*
 * Extends the bullet base with a charge speed; ShotgunShotController adds it to the base speed on
 * every physics step.
 */
using UnityEngine;

public class ChargeBulletController : BulletController
{
    private float chargeSpeed;
    public ChargeBulletController()
    {
    }

    public void setChargeSpeed(float charge)
    {
        this.chargeSpeed = charge;
    }

    public float getChargeSpeed()
    {
        return this.chargeSpeed;
    }
}
