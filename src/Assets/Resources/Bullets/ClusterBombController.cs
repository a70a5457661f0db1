/*
 * A round that is launched forward once at Start, then falls and, on hitting the Ground-tagged
 * floor, bursts into a ring of cluster rounds around its heading before destroying itself. Each
 * cluster round takes the bomb's speed, colour and owner, and a damage of 10.
 */
using UnityEngine;

public class ClusterBombController : BulletController
{
    private ClusterController cluster;
    private float clusterSpeed;
    private float clusterDamage;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        cluster = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.cluster;
        m = this.GetComponent<Renderer>().material;
        m.color = bulletColor;
        clusterSpeed = getBulletSpeed();
        clusterDamage = 10;

        // launched once, gravity brings it down
        rb.AddForce(transform.forward * getBulletSpeed(), ForceMode.Impulse);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            createSetOfClusters();
            Destroy(this.gameObject);
        }
    }

    void createClusterShell(float y)
    {
        Quaternion bulletRotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y + y, 0));
        // Shells start 0.5 above the impact point, so they begin above the floor.
        Vector3 bulletPosition = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);

        ClusterController currentBullet = Instantiate(cluster, bulletPosition, bulletRotation);
        currentBullet.setBulletSpeed(clusterSpeed);
        currentBullet.setBulletDamage(clusterDamage);
        currentBullet.setBulletColor(bulletColor);
        currentBullet.setBulletOwner(bulletOwner);
    }

    void createSetOfClusters()
    {
        // Going from 0 to 330 in steps of 30 gives 12 shells, each turned relative to the bomb's
        // own yaw.
        for (int i = 0; i < 360; i += 30)
        {
            createClusterShell(i);
        }
    }
}
