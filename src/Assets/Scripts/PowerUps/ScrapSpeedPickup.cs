using UnityEngine;

public class ScrapSpeedPickup : TemporaryPickupController
{
    public int maxSpeedIncrease;
    public int currentSpeedIncrease;

    // Start is called before the first frame update
    void Start()
    {
        maxSpeedIncrease = 2;
        currentSpeedIncrease = 1;
        // Fixed five-second life, and the speed values set in the Inspector are overwritten here.
        lifeTime = 5f;
        currentLifetime = lifeTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }
}
