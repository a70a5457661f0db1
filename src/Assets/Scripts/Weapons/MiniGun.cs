/*
 * Fires randomly spread bullets on an interval that shrinks while the trigger is held and recovers
 * when it is released. Start sets the stats and fetches the bullet prefab from the GameController
 * loader, so these values exist only after Start runs. Ammo caps the total number of shots.
 */
using UnityEngine;

public class MiniGun : Weapon
{
    private static string weaponName = "Minigun";
    MachineGunShotController bullet;
    private static float maxTimeBetweenShots = 0.45f;
    private static float minimumTimeBetweenShots = 0.15f;
    /// <summary>
    /// Live interval between shots. It starts at 0.45 s and, while firing, is held at no less than
    /// 0.15 s.
    /// </summary>
    private float currentTimeBetweenShots;
    private int bulletDamage;
    private float fireRateIncreaseMod = 2.75f;
    private float fireRateDecreaseMod = 0.5f;
    private float xAxisPositive;
    private float xAxisNegative;

    public MiniGun() : base(maxTimeBetweenShots, weaponName)
    {

    }

    void Start()
    {
        currentTimeBetweenShots = maxTimeBetweenShots;
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bullet;
        bulletDamage = 10;
        bulletSpeed = 8f;
        defaultAmmoCount = 50;
        currentAmmoCount = defaultAmmoCount;
        xAxisPositive = 20;
        xAxisNegative = -20;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFiring)
        {
            if (timeToFireNextShot <= 0 && currentAmmoCount > 0)
            {
                // Random yaw within ±20 degrees, applied after the weapon's own rotation, so the
                // spread follows its facing.
                Quaternion deviation = Quaternion.Euler(new Vector3(0, Random.Range(xAxisNegative, xAxisPositive), 0));
                Quaternion tempRotation = transform.rotation * deviation;

                MachineGunShotController bullet2 = Instantiate(bullet, firePoint.position, tempRotation);

                bullet2.setBulletSpeed(bulletSpeed);
                bullet2.setBulletDamage(bulletDamage);
                bullet2.setBulletColor(bulletColor);
                bullet2.setBulletOwner(weaponOwner);
                bullet2.setBulletOwnerObject(weaponOwnerObject);

                // speed up time between bullets while firing
                if (currentTimeBetweenShots > minimumTimeBetweenShots)
                {
                    // Shrinks by 2.75 × that frame's deltaTime per shot. At 60 fps that is about
                    // 0.046 s, so roughly seven shots reach the 0.15 floor.
                    currentTimeBetweenShots -= fireRateIncreaseMod * Time.deltaTime;
                }
                else
                {
                    currentTimeBetweenShots = minimumTimeBetweenShots;
                }
                timeToFireNextShot = currentTimeBetweenShots;

                currentAmmoCount--;
            }
        }
        else if (currentTimeBetweenShots < getTimeBetweenShots())
        {
            // Recovers at 0.5 s per second while not firing, so going from 0.15 back to 0.45 takes
            // about 0.6 s. The last step can pass 0.45 slightly.
            currentTimeBetweenShots += fireRateDecreaseMod * Time.deltaTime;
        }

        //decrememnt weapon firing time if applicable
        if (timeToFireNextShot > 0)
            timeToFireNextShot -= Time.deltaTime;
    }
}
