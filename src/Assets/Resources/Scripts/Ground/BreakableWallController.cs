using UnityEngine;

public class BreakableWallController : ActiveObject
{
    // Start is called before the first frame update
    void Start()
    {
        defaultMaxHealth = 100;
        currentHealth = defaultMaxHealth;
        // Rebuilt by the spawner 6 s after it breaks.
        respawnTime = 6f;
    }

    // Update is called once per frame
    void Update()
    {
        // Deactivation stops Update, so the explosion and the respawn start happen once per break.
        if (currentHealth <= 0)
        {
            explodeOnDeath();
            setInactiveAndBeginRespawnTimer(transform.position, transform.rotation);
        }
    }

    public void setHealth(int health)
    {
        this.currentHealth = health;
    }

    public int getHealth()
    {
        return this.currentHealth;
    }
}
