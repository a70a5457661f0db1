/*
 * Fires cannon shots that each get an explosion radius, limited by ammo and by a cooldown scaled
 * by the fire-rate modifier. Start fetches the shot prefab from the GameController's loader.
 * Update then acts on the firing flag that Weapon.Fire sets.
 */
using UnityEngine;

public class Cannon : Weapon
{
    private static float timeBetweenShots = 3f;
    private static string weaponName = "Cannon";
    CannonShotController cannonShot;
    private float bulletDamage;

    public Cannon() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 35f;
        bulletDamage = 0f;
        defaultAmmoCount = 3;
        currentAmmoCount = defaultAmmoCount;
    }

    // Start is called before the first frame update
    void Start()
    {
        cannonShot = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.cannonShot;
    }

    // Update is called once per frame
    void Update()
    {
        // From upgrade level 2, the ammo cap reported by getMaxAmmo rises from 3 to 6;
        // currentAmmoCount is not changed here.
        if (weaponUpgradeLevel > 1)
        {
            defaultAmmoCount = 6;
        }

        if (isFiring)
        {
            // A shot needs both an expired cooldown and at least one round, and each shot spends
            // one round.
            if (timeToFireNextShot <= 0 && currentAmmoCount > 0)
            {
                timeToFireNextShot = getTimeBetweenShots()*timeBetweenShotsMod; //reset the firing timer

                CannonShotController bullet = Instantiate(cannonShot, firePoint.position, transform.rotation);

                //set the bullet stats
                bullet.setBulletSpeed(bulletSpeed * bulletSpeedMod);
                bullet.setBulletDamage(bulletDamage * bulletDamageMod);
                bullet.setBulletColor(bulletColor);
                bullet.setBulletOwner(weaponOwner);
                bullet.setBulletOwnerObject(weaponOwnerObject);

                // Level 3 or higher doubles the explosion radius from 2 to 4.
                if (weaponUpgradeLevel > 2)
                {
                    bullet.setExplosionRadius(4);
                }
                else
                {
                    bullet.setExplosionRadius(2);
                }

                currentAmmoCount--;
            }
        }

        //decrememnt weapon firing time if applicable
        if (timeToFireNextShot > 0)
            timeToFireNextShot -= Time.deltaTime;
    }
}
