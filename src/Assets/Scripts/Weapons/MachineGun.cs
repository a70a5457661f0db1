/*
 * Fires repeater bullets on a cooldown, with no ammo check. setWeaponStats copies the stats onto
 * each spawned bullet. Start fetches the prefab from the GameController loader, and Update runs
 * while Weapon.Fire has set the firing flag. The upgrade level halves the cooldown from level 2,
 * and exactly level 3 switches to a twin offset volley.
 */
using UnityEngine;

public class MachineGun : Weapon
{
    private static float timeBetweenShots = 0.4f;
    private static string weaponName = "Repeater";
    MachineGunShotController bullet;
    private float bulletDamage;

    public MachineGun() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 10f;
        bulletDamage = 10f;
        defaultAmmoCount = 1;
        currentAmmoCount = defaultAmmoCount;
    }

    // Start is called before the first frame update
    void Start()
    {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bullet;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFiring)
        {
            if (timeToFireNextShot <= 0)
            {
                // With modifier 1, the cooldown is 0.4 s below level 2 and 0.2 s at level 2 and
                // above.
                if (weaponUpgradeLevel < 2)
                {
                    timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod; //reset the firing timer
                }
                else
                {
                    timeToFireNextShot = (getTimeBetweenShots() / 2) * timeBetweenShotsMod; //reset the firing timer
                }

                // Only level 3 takes the twin branch; levels 1, 2 and 4 or more fall to default
                // and fire a single bullet.
                switch (weaponUpgradeLevel)
                {
                    default:
                        MachineGunShotController bullet1 = Instantiate(bullet, firePoint.position, transform.rotation);
                        setWeaponStats(bullet1);
                        break;
                    case 3:
                        // The pair sits 0.5 units either side of the fire point along its right
                        // axis. Each bullet deals 80% of the modified damage, so 10 becomes 8.
                        MachineGunShotController bullet3 = Instantiate(bullet, firePoint.position + firePoint.transform.right * 0.5f, transform.rotation);
                        MachineGunShotController bullet4 = Instantiate(bullet, firePoint.position - firePoint.transform.right * 0.5f, transform.rotation);
                        setWeaponStats(bullet3);
                        setWeaponStats(bullet4);
                        bullet3.setBulletDamage(bullet3.getBulletDamage() * 0.8f);
                        bullet4.setBulletDamage(bullet4.getBulletDamage() * 0.8f);
                        break;
                }
            }
        }

        //decrememnt weapon firing time if applicable
        if (timeToFireNextShot > 0)
            timeToFireNextShot -= Time.deltaTime;
    }

    /// <summary>
    /// Applies speed and damage multiplied by the current modifiers, plus colour and owner. Callers
    /// may adjust damage afterwards, as the level 3 branch does.
    /// </summary>
    private void setWeaponStats(MachineGunShotController newShot)
    {
        //set the bullet stats
        newShot.setBulletSpeed(bulletSpeed * bulletSpeedMod);
        newShot.setBulletDamage(bulletDamage * bulletDamageMod);
        newShot.setBulletColor(bulletColor);
        newShot.setBulletOwner(weaponOwner);
        newShot.setBulletOwnerObject(weaponOwnerObject);
    }
}
