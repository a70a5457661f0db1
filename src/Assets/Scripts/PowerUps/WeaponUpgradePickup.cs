using UnityEngine;

public class WeaponUpgradePickup : TemporaryPickupController
{
    //weapon upgrade to provide
    private int levelIncrease;
    private int maxLevelIncrease;

    // Start is called before the first frame update
    void Start()
    {
        levelIncrease = 1;
        maxLevelIncrease = 4;
        // A 600-second life makes the fade very slow. After one minute, alpha is still 0.9.
        lifeTime = 600;
        currentLifetime = lifeTime;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    public int getLevelIncrease()
    {
        return levelIncrease;
    }

    public int getMaxLevelIncrease()
    {
        return maxLevelIncrease;
    }
}
