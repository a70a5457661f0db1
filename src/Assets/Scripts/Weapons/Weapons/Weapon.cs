/*
 * Holds the state that the weapon subclasses read in their Update: firing flag, fire point,
 * cooldown timer, ammo, upgrade level, owner and three power-up multipliers. The owner calls Fire
 * to pass in the trigger state and fire point. Subclasses count timeToFireNextShot down and reset
 * it after each shot. Getters and setters let other code read ammo, charge and cooldown, and
 * change the modifiers, ammo and level.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    protected bool isFiring;
    protected Transform firePoint;
    protected Quaternion firePointRotation;
    /// <summary>
    /// Base cooldown in seconds. It is private, so subclasses read it through getTimeBetweenShots
    /// and scale it by timeBetweenShotsMod.
    /// </summary>
    private float timeBetweenShots;
    private string weaponName;
    protected bool isMaxCharge;
    protected float chargeLevel;
    protected float maxChargeLevel;
    protected float bulletSpeed;
    protected Color bulletColor;
    /// <summary>
    /// Seconds left before the next shot; subclasses fire once it is zero or below.
    /// </summary>
    protected float timeToFireNextShot;
    protected float bulletDamageMod; //float that modifies bullet damage from power-ups
    protected float bulletSpeedMod; //float that modifies bullet speed from power-ups
    protected float timeBetweenShotsMod; //float that modifies bullet firing rate from power-ups
    protected int defaultAmmoCount; //amount of bullets at start of level
    protected int currentAmmoCount;
    public string weaponOwner;
    public GameObject weaponOwnerObject;
    protected int weaponUpgradeLevel;

    //constructor for easily changing param within monobehavior
    public Weapon(float _timeBetweenShots, string _weaponName)
    {
        // The modifiers start at 1 so an unmodified weapon uses its base values. The upgrade level
        // starts at 1, the lowest level the subclasses branch on.
        timeBetweenShots = _timeBetweenShots;
        weaponName = _weaponName;
        bulletDamageMod = 1;
        bulletSpeedMod = 1;
        timeBetweenShotsMod = 1;
        weaponUpgradeLevel = 1;
    }

    //allow class to see if the weapon is firing, and where the firepoint and the springPoint is
    public void Fire(bool firing, Transform firePoint, Quaternion rotation)
    {
        isFiring = firing;
        // firePoint is stored in the same call that sets isFiring, so a subclass that sees the
        // flag true also has the transform passed alongside it.
        this.firePoint = firePoint;
        this.firePointRotation = rotation;
    }

    public string getWeaponName()
    {
        return this.weaponName;
    }

    public float getTimeBetweenShots()
    {
        return timeBetweenShots;
    }

    public bool getMaxCharge()
    {
        return isMaxCharge;
    }

    public float getChargeLevel()
    {
        return chargeLevel;
    }

    public float getMaxChargeLevel()
    {
        return maxChargeLevel;
    }

    public float getTimeToNextShot()
    {
        return timeToFireNextShot;
    }

    public float getBulletSpeed()
    {
        return bulletSpeed;
    }

    public void setBulletSpeed(float speed)
    {
        bulletSpeed = speed;
    }

    //setter and contex dependant methods
    public void setBulletColor(Color color)
    {
        bulletColor = color;
    }

    public void setBulletSpeedModifier(float speed)
    {
        bulletSpeedMod = speed;
    }

    public void setBulletDamageModifier(float damage)
    {
        bulletDamageMod = damage;
    }

    public void setTimeBetweenShotsModifier(float time)
    {
        timeBetweenShotsMod = time;
    }

    public float getBulletSpeedModifier()
    {
        return bulletSpeedMod;
    }

    public float getBulletDamageModifier()
    {
        return bulletDamageMod;
    }

    public float getTimeBetweenShotsModifier()
    {
        return timeBetweenShotsMod;
    }


    public int getCurrentAmmo()
    {
        return currentAmmoCount;
    }

    public int getMaxAmmo()
    {
        // Returns the ammo cap, which some subclasses raise at higher upgrade levels.
        return defaultAmmoCount;
    }

    public void setCurrentAmmo(int ammo)
    {
        // No bounds are applied; ammo-limited subclasses fire only while the count is above zero.
        currentAmmoCount = ammo;
    }

    public void setWeaponOwner(string owner)
    {
        weaponOwner = owner;
    }

    public void setWeaponOwnerObject(GameObject owner)
    {
        weaponOwnerObject = owner;
    }
    public void setWeaponUpgradeLevel(int level)
    {
        // Subclasses branch on thresholds at levels 2 and 3; no range is enforced here.
        weaponUpgradeLevel = level;
    }

    public int getWeaponUpgradeLevel()
    {
        return weaponUpgradeLevel;
    }
}
