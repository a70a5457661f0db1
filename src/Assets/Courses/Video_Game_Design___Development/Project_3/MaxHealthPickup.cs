/*
 * A permanent pickup whose Start overwrites any inspector values, setting a max-health increase of
 * 50 and a health increase of 25. It copies respawnTime into spawnTime and the boost bar's
 * maximum.
 */
using UnityEngine;

public class MaxHealthPickup : PermenantPickupController
{
    public int maxHealthIncrease;
    public int healthIncrease;

    // Start is called before the first frame update
    void Start()
    {
        maxHealthIncrease = 50;
        healthIncrease = 25;

        spawnTime = respawnTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
        boostBar.setMaxValue(respawnTime);
    }
}
