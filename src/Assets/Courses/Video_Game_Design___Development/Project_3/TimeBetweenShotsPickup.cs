/*
 * A temporary pickup that sets a shot-interval reduction of 0.05 and a cap of 0.75 in Start. It
 * has a 5-unit lifetime and records its material's starting color.
 */
using UnityEngine;

public class TimeBetweenShotsPickup : TemporaryPickupController
{
    float timeDecrease;
    float maxTimeDecrease;

    // Start is called before the first frame update
    void Start()
    {
        timeDecrease = 0.05f;
        maxTimeDecrease = 0.75f;

        lifeTime = 5;
        currentLifetime = lifeTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    public float getTimeDecrease()
    {
        return timeDecrease;
    }

    public float getMaxTimeDecrease()
    {
        return maxTimeDecrease;
    }
}
