using UnityEngine;

/// <summary>
/// A temporary pickup that fades out over lifetimeAmount seconds, 30 by default.
/// </summary>
public class ScrapHealthPickup : TemporaryPickupController
{
    //number of seconds that the object will remain before destroyed
    public float lifetimeAmount = 30;

    //values that affect player health
    public int maxHealthIncrease;
    public int healthIncrease;

    // Start is called before the first frame update
    void Start()
    {
        // These values overwrite any Inspector values every time Start runs.
        maxHealthIncrease = 100;
        healthIncrease = 10;
        lifeTime = lifetimeAmount;
        currentLifetime = lifeTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }
}
