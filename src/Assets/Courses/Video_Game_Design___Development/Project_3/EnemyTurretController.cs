/*
 * Runs a stationary turret that rises from below to its working height. Only then does it show
 * health, aim through its boundary's targeted player, and watch for death. Death explodes the
 * turret, drops a scrap health pickup, and deactivates it for a 10-unit respawn.
 */
using UnityEngine;

public class EnemyTurretController : ActiveObject
{
    public TurretBoundaryController boundary;
    public TurretGunController gunController;

    public float positionToGoTo = 1.5f;
    private ScrapHealth scrap;
    private bool respawning;

    public HealthBar healthBar;

    private void Start()
    {
        scrap = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.scrapHealth;

        defaultMaxHealth = 100;
        currentHealth = defaultMaxHealth;
        respawnTime = 10;
        // The turret starts in the rising state. Health and targeting are not updated until it
        // reaches positionToGoTo.
        respawning = true;
        healthBar.setMaxHealth(defaultMaxHealth);
    }

    void Update()
    {
        
        if (respawning)
        {
            if (transform.position.y < positionToGoTo)
            {
                // It rises 2.5 units per second. From y -2 to the default 1.5, that takes about
                // 1.4 seconds.
                transform.Translate(new Vector3(0, 2.5f, 0) * Time.deltaTime);
            } else
            {
                respawning = false;
            }
        } else
        {
            healthBar.setHealth(currentHealth);
            gunController.targetPlayer = boundary.getTargetedPlayer();

            if (currentHealth <= 0)
            {
                explodeOnDeath();
                // The scrap spawns 3 units in front of the turret and half a unit lower.
                Instantiate(scrap, new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z) + (transform.forward * 3), Quaternion.identity);
                // The respawn position keeps x and z but puts the turret at y -2, below its
                // working height.
                setInactiveAndBeginRespawnTimer(new Vector3(transform.position.x, -2, transform.position.z), transform.rotation);
            }
        }
    }
}
