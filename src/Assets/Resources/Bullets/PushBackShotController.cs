/*
 * Implements a push-back wave. It grows in width and height on start, moves forward for 0.5 s,
 * then stands still for 10 s before destroying itself. While it exists, non-player bullets that
 * enter it are turned back, taken over by the wave's owner and have their damage scaled by the
 * player's gun modifier. Bots overlapping it lose 1 health for every stay callback.
 */
using UnityEngine;

public class PushBackShotController : MonoBehaviour
{
    public Rigidbody rb;
    /// <summary>
    /// Reused for both phases: it first times the 0.5 s of movement, then the stationary period.
    /// </summary>
    private float aliveTimer;
    private float stationaryTime;
    /// <summary>
    /// Becomes true once the moving phase ends, switching FixedUpdate to zero velocity and the next
    /// timer expiry to Destroy.
    /// </summary>
    private bool stopMoving;
    private string bulletOwner;

    void Start()
    {
        stationaryTime = 10f;
        stopMoving = false;
        rb = GetComponent<Rigidbody>();
        aliveTimer = 0.5f;
        // Adds to the prefab's existing scale, making the wave 5 units wider and 4 taller with
        // depth unchanged.
        this.transform.localScale += new Vector3(5, 4f, 0);
    }

    void Update()
    {
        if (aliveTimer > 0f)
        {
            aliveTimer -= Time.deltaTime;
        }
        else if(!stopMoving)
        {
            stopMoving = true;
            // With aliveTimer at or below zero, the timer restarts at the stationary duration for
            // the second phase.
            aliveTimer = stationaryTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void FixedUpdate()
    {
        if(!stopMoving)
        {
            // Speed falls linearly with the remaining timer: 2*0.5+5 = 6 at launch, easing to 5 as
            // the timer reaches 0.
            rb.velocity = transform.forward * (2 * aliveTimer + 5f);
        }
        else
        {
            rb.velocity = Vector3.zero;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("CollisionBullet"))
        {
            //sets the velocity to negative
            BulletController currentBullet = other.GetComponent<BulletController>();
            // Bullets already owned by "Player" pass through untouched, so each enemy bullet is
            // flipped at most once.
            if (currentBullet.getBulletOwner() != "Player")
            {
                PlayerController player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

                // Negating the speed makes the bullet subclasses' FixedUpdate drive it backwards
                // along its own forward axis.
                currentBullet.setBulletSpeed(currentBullet.getBulletSpeed() * -1);
                currentBullet.setBulletOwner(this.bulletOwner);

                // setBulletDamage casts the product to int, so a fractional result such as 22.5
                // becomes 22.
                currentBullet.setBulletDamage(currentBullet.getBulletDamage() * player.gunController.getBulletDamageModifier());
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Bot"))
        {
            BotController bot = other.GetComponent<BotController>();

            // Applied on every stay callback while overlapping, so the damage grows with how long
            // the bot stays inside.
            bot.setCurrentHealth(bot.getCurrentHealth() - 1);
            bot.setLastDamagedBy(bulletOwner);
        }
    }

    public void setBulletOwner(string owner)
    {
        this.bulletOwner = owner;
    }
}
