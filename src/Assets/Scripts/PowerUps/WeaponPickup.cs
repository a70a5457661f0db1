using UnityEngine;

public class WeaponPickup : PermenantPickupController
{
    public int weaponIndex;

    // Start is called before the first frame update
    void Start()
    {
        // Same start-up as the other permanent pickups: unavailable until respawnTime elapses.
        spawnTime = respawnTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
        boostBar.setMaxValue(respawnTime);
    }
}
