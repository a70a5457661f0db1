/*
 * Drives an enemy bot that uses a NavMeshAgent to chase the player, or to reach a teleporter when
 * the player is on another level. It walks to the regroup point when no player exists. Start
 * copies pickup prefabs from the scene's GameController loader and sets health, respawn time and
 * speed. Each Update picks a destination from rounded heights and passes the shooting boundary's
 * target to the gun. When health is gone, Update credits a player kill to the score and respawns
 * the bot.
 */
using UnityEngine;
using UnityEngine.AI;

public class BotController : ActiveObject
{
    public NavMeshAgent agent;
    public int stoppingDistance = 3;
    public int maxSpeed = 7;
    public int botHealth = 80;
    public int botRespawnTime = 3;

    private PlayerController player;
    private GameObject playerObj;
    public BotGunController gunController;

    public TurretBoundaryController selectionBoundary;
    public TurretBoundaryController shootingBoundary;

    public bool seekingTeleporter;
    public Vector3 teleporterPosition;

    public HealthBar healthBar;
    public BulletDamage bulletDamage;
    public BulletSpeed bulletSpeed;
    public TimeBetweenShots timeBetweenShots;

    private WeaponUpgrade weaponUpgrade;

    private GameController gameController;
    // Start is called before the first frame update
    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        // These are prefab references from PrefabLoader. Only weaponUpgrade is spawned in this
        // class.
        bulletDamage = gameController.loader.bulletDamage;
        bulletSpeed = gameController.loader.bulletSpeed;
        timeBetweenShots = gameController.loader.timeBetweenShots;
        weaponUpgrade = gameController.loader.weaponUpgrade;

        // The inspector value botHealth becomes both the maximum and the starting health.
        defaultMaxHealth = botHealth;
        currentHealth = defaultMaxHealth;
        respawnTime = botRespawnTime;
        healthBar.setMaxHealth(currentMaxHealth);
        seekingTeleporter = false;
        agent.speed = maxSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // The bar's maximum is set again every frame from defaultMaxHealth, so a change to that
        // value shows on the next frame.
        healthBar.setMaxHealth(defaultMaxHealth);
        healthBar.setHealth(currentHealth);
        // If a player exists
        playerObj = GameObject.FindGameObjectWithTag("Player");
        if (playerObj != null)
        {
            player = playerObj.GetComponent<PlayerController>();
            // If the player is at the same height, seek the player
            if (Mathf.Round(Mathf.Abs(Mathf.Round(transform.position.y) - Mathf.Round(player.transform.position.y))) <= 2)
            {
                seekingTeleporter = false;
                agent.enabled = true;
                agent.stoppingDistance = stoppingDistance;
                agent.SetDestination(player.transform.position);
            }

            // If the player is higher and is actually high, seek the bottom teleporter
            else if (Mathf.Round(player.transform.position.y) > Mathf.Round(transform.position.y) && Mathf.Round(player.transform.position.y) > 4)
            {
                seekingTeleporter = true;
                agent.enabled = true;
                // A stopping distance of 0 lets the agent walk fully onto the teleporter, not stop
                // short of it.
                agent.stoppingDistance = 0;
                teleporterPosition = getClosestObjectAtLevel("BottomTeleporter");
                agent.SetDestination(teleporterPosition);
            }
            // Else the player is below and the bot is high up
            // Seek top teleporter
            else if (Mathf.Round(player.transform.position.y) < Mathf.Round(transform.position.y) && Mathf.Round(transform.position.y) > 4)
            {
                seekingTeleporter = true;
                agent.enabled = true;
                agent.stoppingDistance = 0;
                teleporterPosition = getClosestObjectAtLevel("TopTeleporter");
                agent.SetDestination(teleporterPosition);
            }
        }
        // Else no player exists, so enter one of the teleporters
        else
        {
            agent.enabled = true;

            // If I am up high, seek the down teleporter
            if (Mathf.Round(transform.position.y) > 4)
            {
                seekingTeleporter = true;
                agent.stoppingDistance = 0;
                teleporterPosition = getClosestObjectAtLevel("TopTeleporter");
                agent.SetDestination(teleporterPosition);
            }
            // Else, go back to the regroup point
            else
            {
                seekingTeleporter = false;
                agent.stoppingDistance = 0;
                agent.SetDestination(gameController.botRegroupPoint);
            }
        }

        // Shooting follows the shooting boundary's target, not the navigation choice above. The
        // bot can move toward a teleporter while it fires.
        gunController.targetPlayer = shootingBoundary.getTargetedPlayer();
        
        if (currentHealth <= 0)
        {
            if (getLastDamagedBy() == "Player")
            {
                gameController.scoreManager.incrementScore(1);
                // The score goes up before this check, so the current kill counts. The third,
                // sixth and ninth player kills each drop a weapon upgrade where the bot stood.
                if (gameController.scoreManager.getScore() % 3 == 0)
                {
                    Instantiate(weaponUpgrade, transform.position, Quaternion.identity);
                }
            }
            killAndRespawnBot();
        }
    }

    /// <summary>
    /// Returns the position of the tagged object nearest to the bot, measured only on the
    /// horizontal x/z plane, among objects on the bot's level. If none qualifies, it returns
    /// Vector3.zero.
    /// </summary>
    private Vector3 getClosestObjectAtLevel(string tagToLookFor)
    {
        GameObject[] objects = GameObject.FindGameObjectsWithTag(tagToLookFor);
        // An object 10000 or more units away is never chosen.
        float minDist = 10000;
        float heightDiff;
        Vector3 shortestDistancePos = Vector3.zero;

        foreach (GameObject foundObject in objects)
        {
            Vector3 foundObjectPos = foundObject.transform.position;
            Vector2 foundObjectPosVec2 = new Vector2(foundObjectPos.x, foundObjectPos.z);
            Vector2 objectPos = new Vector2(transform.position.x, transform.position.z);
            float distance = Vector2.Distance(objectPos, foundObjectPosVec2);

            // The bot's height is lowered by 0.1 before rounding. A bot at 4.55 becomes 4.45,
            // which rounds to 4. An object at 5.6 rounds to 6, a gap of 2, so it is rejected. Only
            // gaps of 0 or 1 pass.
            heightDiff = Mathf.Abs(Mathf.Round(transform.position.y - 0.1f) - Mathf.Round(foundObjectPos.y));

            if (heightDiff < 2)
            {
                if (distance < minDist)
                {
                    minDist = distance;
                    shortestDistancePos = foundObjectPos;
                }
            }
            
        }
        return shortestDistancePos;
    }

    public void killAndRespawnBot()
    {
        Vector3 respawnPosition;

        // The respawn point is chosen while the bot is still active. The bot then explodes and is
        // deactivated with that point.
        respawnPosition = selectRespawnPoint();
        explodeOnDeath();
        setInactiveAndBeginRespawnTimer(respawnPosition, Quaternion.identity);
    }

    public float getCurrentSpeed()
    {
        // Start sets this speed from maxSpeed. setCurrentSpeed below can replace it.
        return agent.speed;
    }

    public void setCurrentSpeed(float speed)
    {
        agent.speed = speed;
    }
}
