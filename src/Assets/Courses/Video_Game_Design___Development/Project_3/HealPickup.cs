using UnityEngine;

/// <summary>
/// Permanent pickup that restores healthRestore; the boost bar is scaled to its respawn time.
/// </summary>
public class HealPickup : PermenantPickupController
{
    public int healthRestore = 20;

    // Start is called before the first frame update
    void Start()
    {
        spawnTime = respawnTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
        boostBar.setMaxValue(respawnTime);
    }
}
