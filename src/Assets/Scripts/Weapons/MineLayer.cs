/*
 * Lays mines at the fire point, one per cooldown while ammo lasts. Start fetches both the regular
 * and the proximity mine prefabs from the GameController loader, and Update picks one by upgrade
 * level. Every mine spawns unrotated with zero direct damage. The weapon's modified damage is
 * passed as cluster damage instead.
 */
using UnityEngine;

public class MineLayer : Weapon
{
    private static float timeBetweenShots = 3f;
    private static string weaponName = "Mine Layer";
    MineController mine;
    ProximityMineController proxyMine;
    private float bulletDamage;
    /// <summary>
    /// Arm delay in seconds, passed only to regular mines.
    /// </summary>
    private float armTime;

    public MineLayer() : base(timeBetweenShots, weaponName)
    {
        bulletDamage = 10f;
        bulletSpeed = 10;
        armTime = 1f;
        defaultAmmoCount = 5;
        currentAmmoCount = defaultAmmoCount;
    }

    // Start is called before the first frame update
    void Start()
    {
        mine = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.mine;
        proxyMine = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.proximityMineController;
    }

    // Update is called once per frame
    void Update()
    {
        // Level 3 or higher raises the ammo cap from 5 to 10; the current count is left unchanged.
        if (weaponUpgradeLevel > 2)
        {
            defaultAmmoCount = 10;
        }

        if (isFiring)
        {
            if (timeToFireNextShot <= 0 && currentAmmoCount > 0)
            {
                timeToFireNextShot = getTimeBetweenShots()*timeBetweenShotsMod; //reset the firing timer

                // Level 1 lays a regular mine with an arm time; every other level lays a proximity
                // mine.
                switch (weaponUpgradeLevel)
                {
                    case 1:
                        // Quaternion.identity leaves the mine unrotated instead of following the
                        // weapon's facing.
                        MineController regularMine = Instantiate(mine, firePoint.position, Quaternion.identity);

                        //set the bullet stats
                        regularMine.setBulletSpeed(bulletSpeed * bulletSpeedMod);
                        regularMine.setArmTime(armTime);
                        // Direct damage is zero, and the modified damage goes to setClusterDamage
                        // below.
                        regularMine.setBulletDamage(0);
                        regularMine.setBulletColor(bulletColor);
                        regularMine.setBulletCollision(false);
                        // With a damage modifier of 1.5, the cluster damage is 10 × 1.5 = 15.
                        regularMine.setClusterDamage(bulletDamage * bulletDamageMod);
                        regularMine.setBulletOwner(weaponOwner);
                        regularMine.setBulletOwnerObject(weaponOwnerObject);
                        break;

                    default:
                        ProximityMineController upgradedMine = Instantiate(proxyMine, firePoint.position, Quaternion.identity);
                        upgradedMine.setBulletSpeed(bulletSpeed * bulletSpeedMod);
                        upgradedMine.setBulletDamage(0);
                        upgradedMine.setBulletColor(bulletColor);
                        upgradedMine.setBulletCollision(false);
                        upgradedMine.setClusterDamage(bulletDamage * bulletDamageMod);
                        upgradedMine.setBulletOwner(weaponOwner);
                        upgradedMine.setBulletOwnerObject(weaponOwnerObject);
                        break;

                }

                currentAmmoCount--;
            }
        }

        //decrememnt weapon firing time if applicable
        if (timeToFireNextShot > 0)
            timeToFireNextShot -= Time.deltaTime;
    }
}
