/*
 * Runs a turret that rises to heightValue, then spins every frame and tracks health. When
 * destroyed, it explodes, drops an invincibility pickup 3 units ahead, and sets itself inactive at
 * y -2 for a 5-unit respawn.
 */
using UnityEngine;

public class SpinTurretController : ActiveObject
{
    public bool clockwise = true;
    public float rotationSpeed = 0.75f;

    public HealthBar healthBar;
    public float heightValue = 1;

    private Invincibility invincibility;
    private int rotationMod;
    private bool respawning;

    void Start()
    {
        invincibility = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.invincibility;

        defaultMaxHealth = 100;
        currentHealth = defaultMaxHealth;
        respawnTime = 5;
        healthBar.setMaxHealth(defaultMaxHealth);
        respawning = true;
    }

    // Update is called once per frame
    void Update()
    {
        // While rising, it climbs 2 units per second. Spinning and health display start only once
        // it reaches heightValue.
        if (respawning)
        {
            if (transform.position.y < heightValue)
            {
                transform.Translate(new Vector3(0, 2, 0) * Time.deltaTime);
            }
            else
            {
                respawning = false;
            }
        } else
        {
            rotationMod = clockwise ? 1 : -1;
            // The rotation is not scaled by Time.deltaTime, so 0.75 means 0.75 degrees per frame
            // and speed depends on frame rate.
            transform.Rotate(new Vector3(0, rotationSpeed * rotationMod, 0));
            healthBar.setHealth(currentHealth);

            if (currentHealth <= 0)
            {
                explodeOnDeath();
                // The invincibility prefab comes from the GameController's loader, read in Start.
                Instantiate(invincibility, transform.position + (transform.forward * 3), Quaternion.identity);
                setInactiveAndBeginRespawnTimer(new Vector3(transform.position.x, -2, transform.position.z), transform.rotation);
            }
        }
    }
}
