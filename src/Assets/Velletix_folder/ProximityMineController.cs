/*
 * Runs a mine that sits until a player or bot is detected, then bursts into a ring of machine-gun
 * shells and destroys itself. Detection comes from its own trigger and from a linked boundary. A
 * mine owned by the player is never set off by a player. The arm timer starts at 100000 and counts
 * down 0.02 per second, so in practice detection sets it to zero.
 */
using UnityEngine;

public class ProximityMineController : BulletController
{
    private float armTime;
    public MachineGunShotController cluster;
    public TurretBoundaryController boundary;
    private float clusterSpeed;
    private float clusterDamage;

    // Start is called before the first frame update
    void Start()
    {
        clusterSpeed = 20;
        clusterDamage = 25;
        armTime = 100000;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Bot"))
        {
            // Solid collisions with players and bots are ignored so they pass through the mine.
            // Detection comes from the trigger and boundary checks.
            Physics.IgnoreCollision(collision.collider, gameObject.GetComponent<Collider>());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // A player-owned mine ignores players but still triggers on bots.
            if (getBulletOwner() != "Player")
            {
                armTime = 0;
            }
        } else if (other.CompareTag("Bot"))
        {
            armTime = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A held player that is not the mine's owner arms the mine. A bot is checked only when the
        // boundary holds no player.
        if (boundary.getTargetedPlayer())
        {
            if(getBulletOwner() != "Player")
            {
                armTime = 0;
            }
        }
        else if (boundary.getTargetedBot())
        {
            armTime = 0;
        }

        if (armTime > 0)
        {
            // Each second removes 0.02, so an arm time of 1 counts down in 50 seconds.
            armTime -= Time.deltaTime * 0.02f;
        } else
        {
            // Zero or less detonates the mine on the same frame the shells spawn.
            createSetOfClusters();
            Destroy(gameObject);
        }
    }

    public void setArmTime(float armTime)
    {
        this.armTime = armTime;
    }

    /// <summary>
    /// Spawns one shell half a unit above the mine, turned by x pitch and y yaw relative to the
    /// mine's rotation. The shell is given the cluster speed, the cluster damage and the mine's
    /// owner.
    /// </summary>
    private void createClusterShell(float x, float y)
    {

        Transform parentTransform = gameObject.transform;
        Quaternion deltaRotation = Quaternion.Euler(new Vector3(x, y, 0));
        Quaternion rotation = parentTransform.rotation * deltaRotation;
        Vector3 pos = new Vector3(parentTransform.position.x, parentTransform.position.y + 0.5f, parentTransform.position.z);
        MachineGunShotController bul = Instantiate(cluster, pos, rotation);
        bul.setBulletColor(new Color(1.0f, 0, 0));
        bul.setBulletSpeed(clusterSpeed);
        bul.setBulletDamage(clusterDamage);
        bul.setBulletOwner(bulletOwner);
    }

    void createSetOfClusters()
    {
        // Yaw steps of 20 from 0 to 340 make 18 shells in a flat ring.
        for (int i = 0; i < 360; i+=20)
        {
            createClusterShell(0, i);
        }
    }

    public void setClusterDamage(float dmg)
    {
        clusterDamage = dmg;
    }
}
