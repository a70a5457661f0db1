/*
 * Waits out a delay, then replaces a stored object with an active copy at a stored position and
 * rotation. respawnObject sets the values, and Update counts down; at zero it clones the object,
 * then destroys both the original and this spawner.
 */
using UnityEngine;

public class ActiveObjectSpawner : MonoBehaviour
{
    private bool isObjectDead;
    private GameObject objectToRespawn;
    private float respawnTime;
    private Vector3 position;
    private Quaternion rotation;

    void Start()
    {
        isObjectDead = true;   
    }

    void Update()
    {
        if (isObjectDead)
        {
            if (respawnTime > 0)
            {
                respawnTime -= Time.deltaTime;
            }
            else
            {
                // The object is activated first so that the clone starts active, because
                // Instantiate copies the source's active state.
                objectToRespawn.SetActive(true);
                Instantiate(objectToRespawn, position, rotation);
                Destroy(objectToRespawn);
                Destroy(gameObject);
            }
        }
    }

    // Called when a they pickup dies to respawn its self
    public void respawnObject(GameObject objectToRespawn, float respawnTime, Vector3 p, Quaternion r)
    {
        isObjectDead = true;
        this.objectToRespawn = objectToRespawn;
        this.respawnTime = respawnTime;
        this.position = p;
        this.rotation = r;
    }
}
