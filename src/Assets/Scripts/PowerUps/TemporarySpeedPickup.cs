using UnityEngine;

public class TemporarySpeedPickup : PermenantPickupController
{
    public int speedIncrease=3; //amount of speed increase
    public int duration=10; //duration of speed pack

    // Start is called before the first frame update
    void Start()
    {
        // The bar's maximum equals the starting timer, so the bar starts full and empties as the
        // pickup becomes available.
        spawnTime = respawnTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
        boostBar.setMaxValue(respawnTime);
    }
}
