/*
 * Serves as the base for objects with health that can die and come back. It keeps health values
 * and the name of whatever last damaged the object. It handles death by deactivating the object
 * and handing the wait to a newly created ActiveObjectSpawner. Respawn points come from the
 * ObjectSpawner on the object tagged SpawnManager, and 75 particles burst out on death. Subclasses
 * fill in respawnTime and the health fields. This class never checks health itself, so subclasses
 * must detect death and call these methods.
 */
using UnityEngine;

public class ActiveObject : MonoBehaviour
{
    /// <summary>
    /// Seconds the spawner waits before restoring the object; set by each subclass.
    /// </summary>
    protected float respawnTime;
    public ActiveObjectSpawner activityRespawner;

    protected int currentHealth;
    protected int currentMaxHealth;
    protected int defaultMaxHealth;
    protected bool isAlive;

    public GenericParticle deathParticle;
    /// <summary>
    /// Speed given to every death particle.
    /// </summary>
    private int explosionParticleSpeed = 25;

    private string lastDamagedBy;

    /// <summary>
    /// Shared position where every respawn spawner is instantiated, 1000 units above the origin.
    /// </summary>
    public static Vector3 spawnerDefaultPosition = new Vector3(0f, 1000f, 0f);

    public void setInactiveAndBeginRespawnTimer(Vector3 position, Quaternion rotation)
    {
        // The object is deactivated before the spawner is made, so the object's own Update stops
        // running. The separate spawner object carries the wait instead.
        this.gameObject.SetActive(false);
        ActiveObjectSpawner spawner = Instantiate(activityRespawner, ActiveObject.spawnerDefaultPosition, Quaternion.identity);
        spawner.respawnObject(this.gameObject, this.respawnTime, position, rotation);
    }

    public Vector3 selectRespawnPoint()
    {
        ObjectSpawner active = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<ObjectSpawner>();
        GameObject[] respawnPoints = GameObject.FindGameObjectsWithTag("RespawnPoint");
        // All objects tagged RespawnPoint are passed in, and the ObjectSpawner decides which
        // position to return.
        Vector3 pos = active.getRespawnPointPosition(respawnPoints);
        return pos;
    }

    public void explodeOnDeath()
    {
        for(int i = 0; i < 75; i++)
        {
            // Random.Range is called with ints here, so angles are whole degrees. A negative pitch
            // tilts each particle's forward upward, and the yaw can fall anywhere around the
            // circle.
            createDeathParticle(new Vector2(Random.Range(-10, -90), Random.Range(0, 360)));
        }
    }

    void createDeathParticle(Vector2 angle)
    {
        Transform death = this.gameObject.transform;
        Quaternion localQuaternion = Quaternion.Euler(new Vector3(angle.x, angle.y, 0));
        Quaternion particleRotation = death.rotation * localQuaternion;
        Vector3 particlePosition = new Vector3(death.position.x, death.position.y + 0.5f, death.position.z);

        GenericParticle currentDeathParticle = Instantiate(deathParticle, particlePosition, particleRotation);
        currentDeathParticle.setSpeed(explosionParticleSpeed);
        // Each particle flies for 10 seconds before destroying itself.
        currentDeathParticle.setLifetime(10);
    }

    public void setCurrentHealth(int health)
    {
        this.currentHealth = health;
    }

    public int getCurrentHealth()
    {
        return this.currentHealth;
    }

    public int getDefaultMaxHealth()
    {
        return this.defaultMaxHealth;
    }

    public int getCurrentMaxHealth()
    {
        return this.currentMaxHealth;
    }

    public void setCurrentMaxHealth(int health)
    {
        this.currentMaxHealth = health;
    }

    public string getLastDamagedBy()
    {
        return this.lastDamagedBy;
    }

    public void setLastDamagedBy(string by)
    {
        lastDamagedBy = by;
    }
}
