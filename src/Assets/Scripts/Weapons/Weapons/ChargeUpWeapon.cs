using UnityEngine;

/// <summary>
/// Fires on button release after charging. With requiresCharging off, it fires on a timer while the
/// button is held.
/// </summary>
public class ChargeUpWeapon : Weapon
{
    private bool requiresCharging = true;
    protected bool isCharging;
    protected float rateOfCharging;

    public delegate void createShots();

    public ChargeUpWeapon(float time, string name) : base(time, name)
    {

    }

    //calls charging and fire logic
    protected void chargeAndFire(createShots shots)
    {
        if (requiresCharging) //requires player to hold down button to fire, has charge level, displays on UI
        {
            if (isFiring) //if the player is firing
            {
                if (timeToFireNextShot <= 0) //reached firing time
                {
                    // Charging starts only once the cooldown has run out, so holding during
                    // cooldown adds no charge.
                    isCharging = true;

                    //if the charge is at the max, set bool to true
                    if (chargeLevel < maxChargeLevel)
                    {
                        // Charge grows by rateOfCharging per frame, not scaled by deltaTime. It
                        // can exceed maxChargeLevel by up to one step.
                        chargeLevel += rateOfCharging;
                    }
                    else
                    {
                        isMaxCharge = true;
                    }
                }
            }
            else  //if not firing
            {
                if (isCharging) //check to see if charged in previous frame
                {
                    // Fires on the first frame without input after charging. shots runs before
                    // chargeLevel resets, so it still sees the built-up charge.
                    timeToFireNextShot = getTimeBetweenShots()*timeBetweenShotsMod;
                    shots();
                    isCharging = false;
                    isMaxCharge = false;
                    chargeLevel = 0;
                }
            }

            //decrememnt weapon firing time if applicable
            if (timeToFireNextShot > 0)
                timeToFireNextShot -= Time.deltaTime;
        }
        else //no player charge button; single left mouse fire 
        {
            chargeLevel = bulletSpeed; //hides the bullet charge bar
            if (isFiring) //if the player is firing
            {
                if (timeToFireNextShot <= 0) //reached firing time
                {
                    timeToFireNextShot = getTimeBetweenShots()*timeBetweenShotsMod; //reset timer

                    shots();
                }
            }
            //decrememnt weapon firing time if applicable
            if (timeToFireNextShot > 0)
                timeToFireNextShot -= Time.deltaTime;
        }
    }

    public bool getRequiresCharging()
    {
        return requiresCharging;
    }

    public void setRequiresCharging(bool charge)
    {
        requiresCharging = charge;
    }
}
