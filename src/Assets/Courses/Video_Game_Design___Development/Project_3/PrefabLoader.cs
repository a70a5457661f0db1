/*
 * Fills its public fields with prefabs from Resources folders when the scene loads. The
 * GameController exposes this loader as loader, and bots and turrets read pickups from it in their
 * Start. Projectile, particle and mine prefabs are loaded straight as their component type. Pickup
 * and bot prefabs are loaded as GameObjects, then their component is fetched. Each field is
 * assigned in Awake, so any value set in the inspector is replaced.
 */
using UnityEngine;

public class PrefabLoader : MonoBehaviour
{
    public ClusterController cluster;
    public ClusterBombController clusterBomb;
    public MachineGunShotController bullet;
    public MineController mine;
    public PushBackShotController shield;
    public RailgunShotController railgunShot;
    public ShotgunShotController shotgunShot;
    public CannonShotController cannonShot;
    public GenericParticle deathParticle;

    public ScrapHealth scrapHealth;
    public BulletDamage bulletDamage;
    public BulletSpeed bulletSpeed;
    public TimeBetweenShots timeBetweenShots;
    public Invincibility invincibility;
    public WeaponUpgrade weaponUpgrade;
    public BotController machineGunBot;
    public BotController shotgunBot;
    public BotController railgunBot;
    public ProximityMineController proximityMineController;
    /// <summary>
    /// Awake runs before Start for objects active at scene load. The fields are filled before
    /// BotController, EnemyTurretController and SpinTurretController read them.
    /// </summary>
    void Awake()
    {
        // Paths are relative to a Resources folder and have no file extension. If a prefab is
        // missing or lacks the component, `as` leaves the field null.
        cluster = Resources.Load("Prefabs/bullets/cluster", typeof(ClusterController)) as ClusterController;
        bullet = Resources.Load("Prefabs/bullets/MachineGunShot", typeof(MachineGunShotController)) as MachineGunShotController;
        mine = Resources.Load("Prefabs/bullets/Mine", typeof(MineController)) as MineController;
        shield = Resources.Load("Prefabs/bullets/PushBackShot", typeof(PushBackShotController)) as PushBackShotController;
        railgunShot = Resources.Load("Prefabs/bullets/RailGunShot", typeof(RailgunShotController)) as RailgunShotController;
        shotgunShot = Resources.Load("Prefabs/bullets/ShotgunShot", typeof(ShotgunShotController)) as ShotgunShotController;
        clusterBomb = Resources.Load("Prefabs/bullets/cluster_bomb", typeof(ClusterBombController)) as ClusterBombController;
        cannonShot = Resources.Load("Prefabs/bullets/CannonShot", typeof(CannonShotController)) as CannonShotController;

        // The death particle prefab lives in the bullets folder. The proximity mine lives in
        // Hazards.
        deathParticle = Resources.Load("Prefabs/bullets/GenericParticle", typeof(GenericParticle)) as GenericParticle;
        proximityMineController = Resources.Load("Prefabs/Hazards/ProximityMine", typeof(ProximityMineController)) as ProximityMineController;

        // In this group, a missing path makes the cast yield null, and GetComponent then throws a
        // NullReferenceException during Awake.
        scrapHealth = ((GameObject)Resources.Load("Prefabs/Pickups/ScrapPickups/ScrapHealth", typeof(GameObject))).GetComponent<ScrapHealth>();
        bulletDamage = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/BulletDamage", typeof(GameObject))).GetComponent<BulletDamage>();
        bulletSpeed = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/BulletSpeed", typeof(GameObject))).GetComponent<BulletSpeed>();
        timeBetweenShots = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/TimeBetweenShots", typeof(GameObject))).GetComponent<TimeBetweenShots>();
        weaponUpgrade = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/WeaponPickup", typeof(GameObject))).GetComponent<WeaponUpgrade>();
        invincibility = ((GameObject)Resources.Load("Prefabs/Pickups/MaxHealth/Invincibility", typeof(GameObject))).GetComponent<Invincibility>();
        // All three bot prefabs expose the same BotController type.
        machineGunBot = ((GameObject)Resources.Load("Prefabs/Hazards/Bots/MachineGunBot", typeof(GameObject))).GetComponent<BotController>();
        railgunBot = ((GameObject)Resources.Load("Prefabs/Hazards/Bots/RailgunBot", typeof(GameObject))).GetComponent<BotController>();
        shotgunBot = ((GameObject)Resources.Load("Prefabs/Hazards/Bots/ShotgunBot", typeof(GameObject))).GetComponent<BotController>();
    }
}
