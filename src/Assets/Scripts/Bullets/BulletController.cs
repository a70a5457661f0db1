/*
 * Serves as the shared base for projectiles. It stores speed, integer damage, colour, an owner
 * string and an owner object. On trigger contact it applies damage according to the tag of what it
 * hit, and subclasses read the speed each physics step to set velocity. Damage is skipped when the
 * owner string matches the kind of target, so bots' bullets ignore bots and turrets' bullets
 * ignore turrets. destroyOnCollision decides whether the bullet survives a hit, except that an
 * active laser wall removes it regardless.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    private float bulletSpeed;
    /// <summary>
    /// Stored as int; setBulletDamage truncates whatever float it is given.
    /// </summary>
    private int bulletDamage;
    public bool destroyOnCollision;
    public Rigidbody rb;
    protected Vector3 rotation;
    protected Material m;
    protected Color bulletColor;
    /// <summary>
    /// Compared against fixed strings ("Player", "Bot", "Turret", "Spin Turret") to pick friendly
    /// fire and kill credit.
    /// </summary>
    public string bulletOwner;
    /// <summary>
    /// Needed only for the Bot, Turret and Spin Turret owners, whose weapon name is read from it
    /// when the player is hit.
    /// </summary>
    public GameObject bulletOwnerObject;

    public BulletController()
    {
        // Defaults to surviving hits; subclasses set their own value in Start.
        this.destroyOnCollision = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ground"))
        {
            if(destroyOnCollision)
                Destroy(this.gameObject);
        }
        else if (other.CompareTag("UnbreakableWall"))
        {
            if (destroyOnCollision)
                Destroy(this.gameObject);
        }
        else if (other.CompareTag("LaserWall"))
        {
            // Only a laser wall that is switched on removes the bullet, and it does so even for
            // bullets that normally survive hits.
            if (other.GetComponent<laserWallController>().isOn == true)
            {
                Destroy(this.gameObject);
            }
        }
        else if (other.CompareTag("BreakableWall"))
        {
            BreakableWallController wall = other.GetComponent<BreakableWallController>();
            // Breakable walls take damage from bullets of any owner.
            wall.setHealth(wall.getHealth() - this.getBulletDamage());
            if (destroyOnCollision)
                Destroy(this.gameObject);
        }
        else if (other.CompareTag("Turret"))
        {
            if(bulletOwner != "Turret")
            {
                EnemyTurretController turret = other.GetComponent<EnemyTurretController>();
                turret.setCurrentHealth(turret.getCurrentHealth() - this.getBulletDamage());
                if (destroyOnCollision)
                    Destroy(this.gameObject);

                // Credit is recorded after Destroy is requested, which still works because Unity
                // destroys the object only at the end of the frame.
                turret.setLastDamagedBy(bulletOwner);
            }
        }
        else if (other.CompareTag("SpinTurret"))
        {
            if (bulletOwner != "Spin Turret")
            {
                SpinTurretController turret = other.GetComponent<SpinTurretController>();
                turret.setCurrentHealth(turret.getCurrentHealth() - this.getBulletDamage());
                if (destroyOnCollision)
                    Destroy(this.gameObject);

                // Kill credit gets "Spin " prepended to the owner string.
                turret.setLastDamagedBy("Spin " + bulletOwner);
            }
        }
        else if (other.CompareTag("Player"))
        {
            if (bulletOwner != "Player")
            {
                PlayerController player = other.GetComponent<PlayerController>();
                // While the player is invulnerable after respawning, no health is lost, but the
                // bullet is still destroyed and kill credit is still recorded.
                if (player.canPlayerBeDamaged())
                {
                    player.setCurrentHealth(player.getCurrentHealth() - this.getBulletDamage());
                }
                if (destroyOnCollision)
                    Destroy(this.gameObject);
                // For these three owners the credit is expanded with the weapon name read from
                // bulletOwnerObject, which must be set and carry the matching gun component. Any
                // other owner string is stored unchanged.
                switch (this.bulletOwner)
                {
                    case "Bot":
                        player.setLastDamagedBy(this.bulletOwnerObject.GetComponent<BotGunController>().activeWeapon.getWeaponName() + " Bot");
                        break;
                    case "Turret":
                        player.setLastDamagedBy(this.bulletOwnerObject.GetComponent<TurretGunController>().weapon.getWeaponName() + " Turret");
                        break;
                    case "Spin Turret":
                        player.setLastDamagedBy(this.bulletOwnerObject.GetComponent<SpinTurretGunController>().machineGun.getWeaponName() + " Spin Turret");
                        break;
                    default:
                        player.setLastDamagedBy(this.bulletOwner);
                        break;
                }
            }
        }
        else if (other.CompareTag("Bot"))
        {
            if (bulletOwner != "Bot")
            {
                BotController bot = other.GetComponent<BotController>();
                bot.setCurrentHealth(bot.getCurrentHealth() - this.getBulletDamage());
                // The bot's health bar is refreshed here straight after the damage.
                bot.healthBar.setHealth(bot.getCurrentHealth());
                if (destroyOnCollision)
                    Destroy(this.gameObject);

                bot.setLastDamagedBy(bulletOwner);
            }
        }
    }

    public float getBulletSpeed()
    {
        return this.bulletSpeed;
    }

    public void setBulletSpeed(float _speed)
    {
        this.bulletSpeed = _speed;
    }

    public int getBulletDamage()
    {
        return this.bulletDamage;
    }

    public void setBulletDamage(float damage)
    {
        // A cast to int drops the fraction toward zero: 12.9 becomes 12 and -3.7 becomes -3.
        this.bulletDamage = (int) damage;
    }

    public void setBulletCollision(bool collide)
    {
        this.destroyOnCollision = collide;
    }

    public void setBulletColor(Color color)
    {
        this.bulletColor = color;
    }

    public void setBulletOwner(string owner)
    {
        this.bulletOwner = owner;
    }

    public void setBulletOwnerObject(GameObject obj)
    {
        this.bulletOwnerObject = obj;
    }

    public string getBulletOwner()
    {
        return this.bulletOwner;
    }
}
