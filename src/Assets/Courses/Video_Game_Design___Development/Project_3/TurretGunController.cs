/*
 * Adds a machine gun, shotgun, railgun and minigun to a turret and picks one at random as its
 * red-bulleted weapon. It labels the gun's name. Each frame it aims at the player supplied by its
 * boundary, fires while one is present, and refills ammo when the clip empties.
 */
using UnityEngine;
using TMPro;

public class TurretGunController : MonoBehaviour
{
    public PlayerController targetPlayer;
    public Transform firePoint;
    bool isFiring;
    MachineGun machineGun;
    Shotgun shotgun;
    Railgun railgun;
    MiniGun minigun;

    public Weapon weapon;
    Weapon[] weapons;

    public TextMeshProUGUI weaponName;

    void Start()
    {
        targetPlayer = null;
        isFiring = false;
        machineGun = gameObject.AddComponent(typeof(MachineGun)) as MachineGun;
        railgun = gameObject.AddComponent(typeof(Railgun)) as Railgun;
        minigun = gameObject.AddComponent(typeof(MiniGun)) as MiniGun;
        shotgun = gameObject.AddComponent(typeof(Shotgun)) as Shotgun;

        weapons = new Weapon[] { machineGun, shotgun, railgun, minigun };

        // Random.Range(0, 4) with integers gives 0 to 3, so each of the four weapons can be
        // chosen.
        weapon = weapons[Random.Range(0, 4)];
        weapon.setBulletColor(new Color(1.0f, 0, 0));
        weaponName.text = weapon.getWeaponName();
        weapon.setWeaponOwner("Turret");
        weapon.setWeaponOwnerObject(gameObject);

        // Upgrade levels are applied to every weapon, not only the chosen one.
        machineGun.setWeaponUpgradeLevel(2);
        shotgun.setWeaponUpgradeLevel(2);
        railgun.setWeaponUpgradeLevel(1);
        minigun.setWeaponUpgradeLevel(1);

    }

    void Update()
    {
        if (targetPlayer != null)
        {
            Vector3 direction = transform.TransformDirection(Vector3.forward) * Vector3.Distance(firePoint.position, targetPlayer.transform.position);
            Debug.DrawRay(firePoint.position, direction, Color.red);

            // The turret turns toward the player only when it is higher than the player. Otherwise
            // it keeps its last rotation but still fires.
            if ((transform.position.y - targetPlayer.transform.position.y) > 0)
            {
                transform.LookAt(targetPlayer.transform.position);
            }

            isFiring = true;
        }
        else
        {
            isFiring = false;
        }

        weapon.Fire(isFiring, firePoint, transform.rotation);
        // An empty clip is refilled to the maximum at once, so the turret never waits on ammo.
        if(weapon.getCurrentAmmo() == 0)
        {
            weapon.setCurrentAmmo(weapon.getMaxAmmo());
        }

    }
}
