/*
 * A temporary pickup that sets a damage step of 0.1 and a cap of 1.5 in Start. It lives for 5
 * units of lifetime and records its material's starting color.
 */
using UnityEngine;

public class BulletDamagePickup : TemporaryPickupController
{
    float damageIncrease;
    float maxDamageIncrease;

    // Start is called before the first frame update
    void Start()
    {
        damageIncrease = 0.1f;
        maxDamageIncrease = 1.5f;

        lifeTime = 5;
        currentLifetime = lifeTime;
        // Reading .material gives this renderer its own material instance, so color changes stay
        // on this pickup.
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    public float getDamageIncrease()
    {
        return damageIncrease;
    }

    public float getMaxDamageIncrease()
    {
        return maxDamageIncrease;
    }
}
