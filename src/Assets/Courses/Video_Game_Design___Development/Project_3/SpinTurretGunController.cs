/*
 * Adds a red-bulleted machine gun to a spin turret that fires without a target and never runs out
 * of ammo.
 */
using UnityEngine;

public class SpinTurretGunController : MonoBehaviour
{
    public Weapon machineGun;
    public Transform firePoint;
    void Start()
    {
        machineGun = gameObject.AddComponent(typeof(MachineGun)) as MachineGun;
        machineGun.setBulletColor(new Color(1.0f, 0.0f, 0.0f));
        // The fire-rate modifier of 1.5 is passed to the weapon, which decides how it scales the
        // time between shots.
        machineGun.setTimeBetweenShotsModifier(1.5f);
        machineGun.setWeaponOwner("Spin Turret");
        machineGun.setWeaponOwnerObject(gameObject);
        machineGun.setWeaponUpgradeLevel(2);
    }

    void Update()
    {
        // Fire is always told to shoot. Aim comes only from the turret's current rotation.
        machineGun.Fire(true, firePoint, transform.rotation);
        if (machineGun.getCurrentAmmo() == 0)
        {
            machineGun.setCurrentAmmo(machineGun.getMaxAmmo());
        }
    }
}
