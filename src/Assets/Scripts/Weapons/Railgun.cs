/*
 * Fires one railgun shot per cooldown while ammo remains. The 1.5 s cooldown is scaled by the
 * fire-rate modifier. Start fetches the shot prefab from the GameController loader, and Update
 * acts once Weapon.Fire has set the firing flag.
 */
using UnityEngine;

public class Railgun : Weapon
{
    private static float timeBetweenShots = 1.5f;
    private static string weaponName = "Railgun";
    RailgunShotController bullet;
    private int bulletDamage;

    public Railgun() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 35f;
        bulletDamage = 25;
        defaultAmmoCount = 5;
        currentAmmoCount = defaultAmmoCount;
    }

    // Start is called before the first frame update
    void Start()
    {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.railgunShot;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFiring)
        {
            if (timeToFireNextShot <= 0 && currentAmmoCount > 0)
            {
                timeToFireNextShot = getTimeBetweenShots()*timeBetweenShotsMod; //reset the firing timer

                RailgunShotController bullet2 = Instantiate(bullet, firePoint.position, transform.rotation);

                // Speed and damage are multiplied by the power-up modifiers; for example, damage
                // 25 with modifier 2 gives 50.
                bullet2.setBulletSpeed(bulletSpeed * bulletSpeedMod);
                bullet2.setBulletDamage(bulletDamage * bulletDamageMod);
                // Unlike the mine layer's shots, these spawn with collision enabled.
                bullet2.setBulletCollision(true);
                bullet2.setBulletColor(bulletColor);
                bullet2.setBulletOwner(weaponOwner);
                bullet2.setBulletOwnerObject(weaponOwnerObject);

                currentAmmoCount--;
            }
        }

        //decrememnt weapon firing time if applicable
        if (timeToFireNextShot > 0)
            timeToFireNextShot -= Time.deltaTime;
    }
}
