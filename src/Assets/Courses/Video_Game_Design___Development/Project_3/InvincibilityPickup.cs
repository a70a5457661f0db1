using UnityEngine;

/// <summary>
/// duration is separate from lifeTime, even though both default to 5.
/// </summary>
public class InvincibilityPickup : TemporaryPickupController
{
    public int duration = 5;

    // Start is called before the first frame update
    void Start()
    {
        lifeTime = 5;
        currentLifetime = lifeTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }
}
