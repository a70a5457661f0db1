/*
 * Fires a fan of pellets per shot, spending one round per shot however many pellets it holds.
 * Start fetches the pellet prefab from the GameController loader. The upgrade level sets the fan:
 * four pellets at level 1, six from level 2, and two six-pellet volleys at exactly level 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shotgun : Weapon
{
    private static float timeBetweenShots = 0.8f;
    private static string weaponName = "Shotgun";
    ShotgunShotController shot;
    private int bulletDamage;
    
    public Shotgun() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 12f;
        bulletDamage = 10;
        defaultAmmoCount = 10;
        currentAmmoCount = defaultAmmoCount;
    }

    // Start is called before the first frame update
    void Start()
    {
        shot = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.shotgunShot;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFiring)
        {
            if (timeToFireNextShot <= 0 && currentAmmoCount > 0)
            {
                timeToFireNextShot = getTimeBetweenShots()*timeBetweenShotsMod; //reset the firing timer

                switch (weaponUpgradeLevel)
                {
                    case 3:
                        // Overwrites the damage field, so level 3 pellets deal 8 and the field
                        // stays 8 afterwards.
                        bulletDamage = 8;
                        // The coroutine fires its second volley 0.25 s later, independent of the
                        // cooldown check.
                        StartCoroutine(doubleShot(0.25f));
                        break;
                    default:
                        // Every level other than 3 lands here, and any level above 1 gives the
                        // six-pellet fan.
                        createManyBullets(weaponUpgradeLevel); //number of bullets fired based on upgrade level
                        break;
                }

                currentAmmoCount--;
            }
        }

        //decrememnt weapon firing time if applicable
        if (timeToFireNextShot > 0)
            timeToFireNextShot -= Time.deltaTime;
    }

    private void createBullet(float angle)
    {
        // The angle is a yaw offset in degrees, applied after the weapon's own rotation.
        Quaternion deviation = Quaternion.Euler(new Vector3(0, angle, 0));
        Quaternion tempRotation = transform.rotation * deviation;

        ShotgunShotController bullet2 = Instantiate(shot, firePoint.position, tempRotation);

        bullet2.setBulletSpeed(bulletSpeed * bulletSpeedMod);
        // Passes the inherited chargeLevel through; nothing in Shotgun changes it.
        bullet2.setChargeSpeed(chargeLevel);
        bullet2.setBulletDamage(bulletDamage * bulletDamageMod);
        bullet2.setBulletColor(bulletColor);
        bullet2.setBulletOwner(weaponOwner);
        bullet2.setBulletOwnerObject(weaponOwnerObject);
    }

    private void createManyBullets(int upgradeLevel)
    {
        // Six pellets spaced 8 degrees apart span 40 degrees, against four spaced 10 apart
        // spanning 30.
        if (upgradeLevel > 1)
        {
            createBullet(20);
            createBullet(12);
            createBullet(4);
            createBullet(-4);
            createBullet(-12);
            createBullet(-20);
        }
        else
        {
            createBullet(15);
            createBullet(5);
            createBullet(-5);
            createBullet(-15);
        }
    }

    public IEnumerator doubleShot(float pause)
    {
        createManyBullets(3);
        yield return new WaitForSeconds(pause);
        createManyBullets(3);
    }
}
