using UnityEngine;

public class SpeedPickup : PermenantPickupController
{
    public int maxSpeedIncrease = 2; //maximum units of speed increase
    public int currentSpeedIncrease = 1; //amount of speed increase

    // Start is called before the first frame update
    void Start()
    {
        // Starts with a full respawn timer, so the pickup is unavailable for respawnTime seconds
        // after it first appears.
        spawnTime = respawnTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
        boostBar.setMaxValue(respawnTime);
    }
}
