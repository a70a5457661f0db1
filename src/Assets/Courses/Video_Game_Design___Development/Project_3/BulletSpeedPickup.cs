/*
 * A temporary pickup that sets a bullet speed step of 0.1 and a cap of 1.5 in Start. It has a
 * 5-unit lifetime and records its material's starting color.
 */
using UnityEngine;

public class BulletSpeedPickup : TemporaryPickupController
{
    float speedIncrease;
    float maxSpeedIncrease;

    // Start is called before the first frame update
    void Start()
    {
        speedIncrease = 0.1f;
        maxSpeedIncrease = 1.5f;

        lifeTime = 5;
        currentLifetime = lifeTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    public float getSpeedIncrease()
    {
        return speedIncrease;
    }

    public float getMaxSpeedIncrease()
    {
        return maxSpeedIncrease;
    }
}
