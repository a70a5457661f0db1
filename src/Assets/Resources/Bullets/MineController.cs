/*
 * Implements a timed mine. It counts down an arming time given through setArmTime, then fires
 * twelve cluster shots in a ring around its vertical axis and destroys itself. The cluster prefab
 * is fetched in Start from the loader of the object tagged GameController. Each shot gets the
 * mine's own speed, colour and owner, plus the separate damage set by setClusterDamage. When the
 * mine first touches an object tagged Player, collision between the two is turned off.
 */
using UnityEngine;

public class MineController : BulletController
{
    /// <summary>
    /// Fuse in seconds, counted down each frame; it starts at 0, so setArmTime must be called right
    /// after instantiating or the mine bursts on its first Update.
    /// </summary>
    private float armTime;
    /// <summary>
    /// Prefab each cluster shot is cloned from, looked up once in Start.
    /// </summary>
    private MachineGunShotController cluster;
    /// <summary>
    /// Damage each cluster shot receives, kept apart from the mine's own bullet damage.
    /// </summary>
    private float clusterDamage;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        cluster = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bullet;
        m = this.GetComponent<Renderer>().material;
        m.color = bulletColor;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Only the pair formed by the mine and that player collider stops colliding; other
            // objects still collide with the mine.
            Physics.IgnoreCollision(collision.collider, this.gameObject.GetComponent<Collider>());
        }
    }

    private void Update()
    {
        if (armTime > 0)
        {
            armTime -= Time.deltaTime;
        }
        else
        {
            // Spawning comes before Destroy because the shots copy this mine's transform, speed,
            // colour and owner.
            createSetOfClusters();
            Destroy(this.gameObject);
        }
    }

    public void setArmTime(float armTime)
    {
        this.armTime = armTime;
    }

    void createClusterShell(float y)
    {
        Transform mine = this.gameObject.transform;
        Quaternion localQuaternion = Quaternion.Euler(new Vector3(0, y, 0));
        // The yaw offset is applied in the mine's local frame, so 0 fires along the mine's forward
        // and 90 along its right side.
        Quaternion bulletRotation = mine.rotation * localQuaternion;
        // Shots start half a unit above the mine's centre.
        Vector3 bulletPosition = new Vector3(mine.position.x, mine.position.y + 0.5f, mine.position.z);

        MachineGunShotController currentBullet = Instantiate(cluster, bulletPosition, bulletRotation);
        currentBullet.setBulletSpeed(getBulletSpeed());
        currentBullet.setBulletDamage(clusterDamage);
        currentBullet.setBulletColor(bulletColor);
        currentBullet.setBulletOwner(bulletOwner);
    }

    void createSetOfClusters()
    {
        // Twelve shells at 30-degree steps, from 0 through 180 and back through -150 to -30, cover
        // the full circle evenly.
        createClusterShell(0);
        createClusterShell(30);
        createClusterShell(60);
        createClusterShell(90);
        createClusterShell(120);
        createClusterShell(150);
        createClusterShell(180);
        createClusterShell(-150);
        createClusterShell(-120);
        createClusterShell(-90);
        createClusterShell(-60);
        createClusterShell(-30);
    }

    public void setClusterDamage(float damage)
    {
        this.clusterDamage = damage;
    }
}
