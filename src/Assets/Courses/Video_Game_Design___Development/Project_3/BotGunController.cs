/*
 * Gives a bot one gun and fires it at whatever player the BotController assigns to targetPlayer.
 * Awake adds machine gun, shotgun and railgun components and chooses one. It configures that
 * weapon as the bot's red-bulleted gun, with the GameController's starting damage and fire-rate
 * modifiers. Update turns the bot toward the target and fires while a target exists. It refills
 * ammo whenever the clip runs dry.
 */
using UnityEngine;
using TMPro;

public class BotGunController : MonoBehaviour
{
    public PlayerController targetPlayer;
    public Transform firePoint;
    // 0 for Machine Gun
    // 1 for Shotgun
    // 2 for Railgun
    Weapon[] weapons;
    public Weapon activeWeapon;

    Weapon machineGun;
    Shotgun shotgun;
    Railgun railgun;
    bool isFiring;

    public int weaponIndex;

    public TextMeshProUGUI weaponNameText;

    private GameController gameController;
    /// <summary>
    /// Awake runs before any Start, so the weapons exist before the BotController starts setting
    /// targetPlayer.
    /// </summary>
    void Awake()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        targetPlayer = null;
        isFiring = false;
        machineGun = gameObject.AddComponent(typeof(MachineGun)) as MachineGun;
        shotgun = gameObject.AddComponent(typeof(Shotgun)) as Shotgun;
        railgun = gameObject.AddComponent(typeof(Railgun)) as Railgun;

        weapons = new Weapon[] { machineGun, shotgun, railgun };
        // A weaponIndex of -1 picks a random weapon. Random.Range with integers excludes 3, so the
        // result is 0, 1 or 2. Any other value indexes the array directly and must be 0 to 2.
        if (weaponIndex == -1)
        {
            activeWeapon = weapons[UnityEngine.Random.Range(0, 3)];
        } else
        {
            activeWeapon = weapons[weaponIndex];
        }

        activeWeapon.setBulletColor(new Color(1.0f, 0.0f, 0.0f));

        activeWeapon.setBulletDamageModifier(gameController.initialBotDamageModifier);
        activeWeapon.setTimeBetweenShotsModifier(gameController.initialBotFireRateModifier);

        activeWeapon.setWeaponOwner("Bot");
        activeWeapon.setWeaponOwnerObject(gameObject);

        // Upgrade levels are set on all three weapons, but only the active one receives color,
        // modifiers and owner.
        machineGun.setWeaponUpgradeLevel(2);
        shotgun.setWeaponUpgradeLevel(2);
        railgun.setWeaponUpgradeLevel(1);

        weaponNameText.text = activeWeapon.getWeaponName();
    }

    // Update is called once per frame
    void Update()
    {
        if(targetPlayer != null)
        {
            // The ray's length equals the distance from the fire point to the player, drawn along
            // the bot's forward axis. It is only visible in the Scene view.
            Vector3 direction = transform.TransformDirection(Vector3.forward) * Vector3.Distance(firePoint.position, targetPlayer.transform.position);
            Debug.DrawRay(firePoint.position, direction, Color.red);
            transform.LookAt(new Vector3(targetPlayer.transform.position.x, targetPlayer.transform.position.y, targetPlayer.transform.position.z));
            isFiring = true;
        } else
        {
            isFiring = false;
        }
        
        // Fire is called every frame, with isFiring telling the weapon whether to shoot.
        activeWeapon.Fire(isFiring, firePoint, transform.rotation);

        if (activeWeapon.getCurrentAmmo() == 0)
        {
            // An empty clip is refilled to the maximum at once, so a bot never stops to reload.
            activeWeapon.setCurrentAmmo(activeWeapon.getMaxAmmo());
        }

    }
}
