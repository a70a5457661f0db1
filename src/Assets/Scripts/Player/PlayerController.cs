/*
 * Controls the player character. Input System callbacks set the move vector, firing, boosting and
 * the god-mode and level toggles. FixedUpdate moves the body only when grounded and past the
 * respawn delay. Update runs the boost meter, the death check and the respawn timers, and
 * LateUpdate moves the camera and refreshes the HUD. On death it records the killer for the UI,
 * stops the timer, bursts particles and hands respawning to a spawner. The gun controller, bars,
 * texts and tagged GameController and MainCamera objects must all exist, since none of these
 * references are null-checked.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

public class PlayerController : ActiveObject
{
    private Rigidbody rigidBody;

    private bool godMode;

    //SPEED VARIABLES
    private int defaultMaxSpeed;
    /// <summary>
    /// Base speed currently in force; boost doubles it and rechargeBoost restores it to
    /// currentSpeed.
    /// </summary>
    private int updatedMaxSpeed;
    /// <summary>
    /// Speed actually applied to velocity, switched between updatedMaxSpeed and its boosted value.
    /// </summary>
    private int currentSpeed;
    /// <summary>
    /// Added on top of currentSpeed when moving.
    /// </summary>
    public int rampSpeedMod;

    //BOOST VARIABLES
    private float totalBoost;
    /// <summary>
    /// Boost left, drained by useBoost and refilled by rechargeBoost; it can overshoot slightly for
    /// one frame before being clamped.
    /// </summary>
    private float currentBoost;

    private float boostUsageMod;
    private float boostRechargeMod;

    private int boostSpeedMod;

    private bool tryingToBoost;
    /// <summary>
    /// True only once the meter has refilled completely.
    /// </summary>
    private bool boostAvailable;
    public bool unlimitedBoost;

    //WEAPON VARIABLES
    public WeaponController gunController;

    public float bulletDamageMod;
    public float bulletSpeedMod;

    public float timeBetweenShotsMod;

    //RESPAWNING VARIABLES
    private float respawnActionDelayTimer;
    private float defaultMoveDelay;
    private float totalInvincibilityFrameDuration;

    private bool respawnMoveDelay;

    private bool hasJustSpawned;
    private bool canBeDamaged;

    //UI VARIABLES
    public TextMeshProUGUI textCurrentSpeed;
    public TextMeshProUGUI textWeaponAmmo;
    public TextMeshProUGUI textPickupStats;
    public TextMeshProUGUI textHealthBar;

    private Camera mainCamera;

    public HealthBar healthBar;
    public BoostBar boostBar;
    public BoostBar timeBetweenShotsBar;
    public GameManagerTimer timer;

    //UTILITY VARIABLES
    public UITextManager uiTextManager;
    private Vector2 move;
    private GameController gameController;

    //GROUND CONTROL VARIABLES
    public LayerMask layerMask;         // this layermask will be used to ignore raycast to player itself
    private RaycastHit m_Hit;
    private Collider hitCollider;

    private PlayerControls controls;

    /// <summary>
    /// Bindings are made in Awake so they exist before OnEnable enables the Player action map.
    /// </summary>
    private void Awake()
    {
        this.controls = new PlayerControls();

        //active for movement of player character
        controls.Player.Move.performed += ctx => this.move = ctx.ReadValue<Vector2>();
        // Resetting to zero on release lets FixedUpdate zero the velocity.
        controls.Player.Move.canceled += ctx => move = Vector2.zero;

        //bottom for shooting projectiles
        this.controls.Player.Shoot.performed += ctx => this.gunController.setIsFiring(true);
        // Firing state lives on the gun controller; this class only toggles it.
        this.controls.Player.Shoot.canceled += ctx => gunController.setIsFiring(false);

        //bottom for changing the current weapon of the player
        this.controls.Player.ChangeWeapon.performed += ctx => this.changeWeapon();

        //bottom for boosting the player forward
        this.controls.Player.Boost.performed += ctx => this.tryingToBoost = true;
        // Releasing the button sends Boost into rechargeBoost on the next Update.
        this.controls.Player.Boost.canceled += ctx => tryingToBoost = false;

        //bottom for activating god mode effects
        this.controls.Player.GodMode.performed += ctx => this.godMode = !godMode;

        //bottom for changing the current level
        this.controls.Player.ChangeLevel.performed += ctx => this.changeLevel();

        // Set here rather than in Start, so the player can be damaged from the start.
        canBeDamaged = true;
    }

    private void changeWeapon()
    {
        // Weapon switching is ignored while the trigger is held.
        if(!this.gunController.getIsFiring())
        {
            this.gunController.changeWeapon();
        }
    }

    private void OnEnable()
    {
        controls.Player.Enable();
    }

    private void OnDisable()
    {
        controls.Player.Disable();
    }

    private void changeLevel()
    {
        // Replaces the current scene entirely with the one at the GameController's scene index.
        SceneManager.LoadScene(this.gameController.sceneIndex, LoadSceneMode.Single);
    }

    //Start runs when this object is generated or reacquired between scenes
    private void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        timer = this.gameController.gameManagerTimer;
        timer.currentlyActive = true;

        uiTextManager = this.gameController.uiTextManager;
        // Each Start resets the score to zero.
        this.gameController.scoreManager.score = 0;
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        rigidBody = GetComponent<Rigidbody>();
        godMode = false;

        //SPEED VARIABLES
        defaultMaxSpeed = 6;
        updatedMaxSpeed = defaultMaxSpeed;
        // The player starts at the default speed of 6.
        currentSpeed = updatedMaxSpeed;
        rampSpeedMod = 0;

        //BOOST VARIABLES
        totalBoost = 75f;
        // With a 75-point tank draining at 20 per second, a full boost lasts 3.75 s; at 25 per
        // second, refilling from empty takes 3 s.
        currentBoost = totalBoost;

        boostUsageMod = 20f;
        boostRechargeMod = 25f;

        // Boosting doubles speed, for example 6 to 12.
        boostSpeedMod = 2;

        tryingToBoost = false;
        boostAvailable = true;
        unlimitedBoost = false;

        //RESPAWNING VARIABLES
        defaultMoveDelay = 0.05f;
        // Shared timer for the short movement lock after spawning and, afterwards, the
        // invulnerability window.
        respawnActionDelayTimer = defaultMoveDelay;
        totalInvincibilityFrameDuration = 0.5f;

        // Starting in the delay phase means even the first spawn goes through the movement lock
        // and invulnerability.
        respawnMoveDelay = true;

        hasJustSpawned = false;
        // Passed to the spawner by setInactiveAndBeginRespawnTimer as the wait before reappearing.
        this.respawnTime = 2f;

        //HEALTH VARIABLES
        this.defaultMaxHealth = 100;
        this.currentMaxHealth = this.defaultMaxHealth;
        this.currentHealth = this.currentMaxHealth;

        //PROJECTILE VARIABLES
        bulletDamageMod = 1f;
        bulletSpeedMod = 1f;

        timeBetweenShotsMod = 1f;

        // The health bar starts full at the default maximum.
        healthBar.setMaxHealth(defaultMaxHealth);
        boostBar.setMaxValue(totalBoost);

        //GROUND CONTROL VARIABLES
        hitCollider = this.GetComponent<Collider>();
    }

    //FixedUpdate guarantees a constatnt updating rate of rigid bodies in game
    private void FixedUpdate()
    {
        // While airborne or locked after spawning, velocity is left to physics.
        if (!respawnMoveDelay && isGrounded())
        {
            // The stick's 2D input maps onto the ground plane, with its y axis becoming world z.
            Vector3 movement = new Vector3(this.move.x, 0, this.move.y);

            if (movement.sqrMagnitude > 0)
            {
                // In FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s each step turns
                // the player 20% of the way toward the input direction.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(movement), Time.deltaTime * 10f);
                if (gameController.useVelocity)
                {
                    // When useVelocity is off, input only rotates the player. With full stick and
                    // no ramp bonus, speed is 6, or 12 while boosting.
                    rigidBody.velocity = movement * (this.currentSpeed + this.rampSpeedMod);
                }
            }
            else
            {
                // This zeroes vertical velocity as well, stopping the body dead when input is
                // released on the ground.
                rigidBody.velocity = Vector3.zero;
            }
        }
    }

    //LateUpdate is where the camera is update and UI elements
    //Updates after Update and FixedUpdate are finished executing
    private void LateUpdate()
    {
        this.updateCamera();
        // The maximum is reset every frame, so switching weapons rescales the reload bar at once.
        this.timeBetweenShotsBar.setMaxValue(this.gunController.currentWeapon.getTimeBetweenShots());
        this.timeBetweenShotsBar.setValue(this.gunController.currentWeapon.getTimeToNextShot());

        updateUI();
    }

    //Update use to execute most game logic and input variables
    private void Update()
    {
        // The health bar turns white while invulnerable and shows the gradient colour otherwise.
        if(!this.canBeDamaged)
        {
            this.healthBar.fill.color = new Color(1f, 1f, 1f);
        }
        else
        {
            this.healthBar.setHealth(this.currentHealth);
        }
        this.boostBar.setValue(this.currentBoost);
        // Boost runs every frame, even when the player is not moving.
        Boost();

        if(!godMode)
        {
            // With god mode on, health may drop to zero or below without triggering death.
            if (this.currentHealth <= 0)
            {
                // The killer name and timer flags are set before the player is deactivated, for
                // the UI and the timer to read.
                this.uiTextManager.killedBy = this.getLastDamagedBy();
                this.timer.currentlyActive = false;
                this.timer.recordTime = true;
                killAndRespawnPlayer();
            }
        }

        // Phase one: the timer counts down from 0.05 s, after which movement unlocks and it is
        // reset to 0.05 for phase two.
        if (respawnMoveDelay)
        {
            //Decides whether the move delay has ended
            if (respawnActionDelayTimer > 0)
            {
                this.respawnActionDelayTimer -= Time.deltaTime;
            }
            else
            {
                respawnMoveDelay = false;
                respawnActionDelayTimer = defaultMoveDelay;
                hasJustSpawned = true;
            }
        }
        else if (hasJustSpawned)
        {
            //Keeps track of total invounerability frames after spawning
            if (respawnActionDelayTimer > 0 - (this.totalInvincibilityFrameDuration - defaultMoveDelay))
            {
                // Phase two keeps counting past zero down to -(0.5 - 0.05) = -0.45, so starting
                // from 0.05 the player stays invulnerable for 0.5 s after movement unlocks.
                this.canBeDamaged = false;
                this.respawnActionDelayTimer -= Time.deltaTime;
            }
            else
            {
                this.hasJustSpawned = false;
                this.canBeDamaged = true;
                // The timer is reset so the next respawn starts from the same value.
                respawnActionDelayTimer = defaultMoveDelay;
            }
        }

        if (!this.unlimitedBoost)
        {
            // The boost bar is yellow normally and white while boost is unlimited.
            boostBar.fill.color = new Color(0.9f, 0.8f, 0.1f);
        }
        else
        {
            boostBar.fill.color = new Color(1f, 1f, 1f);
        }
    }

    private void Boost()
    {
        // Letting go of boost before the meter is full sets boostAvailable to false, so boost
        // stays locked until it has refilled completely. For example, after boosting for 1 s the
        // meter is at 55, and 0.8 s of recharge is needed before boost works again.
        if(tryingToBoost)
        {
            if(unlimitedBoost)
            {
                // Unlimited boost refills the meter every frame, and useBoost does not drain it.
                this.currentBoost = this.totalBoost;
                useBoost();
            }
            else if(boostAvailable)
            {
                useBoost();
            }
            else
            {
                rechargeBoost();
            }
        }
        else
        {
            rechargeBoost();
        }
    }

    private void rechargeBoost()
    {
        // Leaving boost always drops the speed back to the base value.
        currentSpeed = updatedMaxSpeed;

        if(currentBoost < totalBoost)
        {
            boostAvailable = false;
            // This can overshoot the total by one frame's worth; the next call clamps it.
            currentBoost += (Time.deltaTime * boostRechargeMod);
        }
        else
        {
            currentBoost = totalBoost;
            boostAvailable = true;
        }
    }

    private void useBoost()
    {
        if(currentBoost > 0)
        {
            if(!unlimitedBoost)
            {
                currentBoost -= (Time.deltaTime * boostUsageMod);
            }
            // The product is an integer, so the boosted speed is always a whole number.
            currentSpeed = (updatedMaxSpeed * boostSpeedMod);
        }
        else
        {
            // An empty meter forces a full recharge before boosting again.
            boostAvailable = false;
            currentSpeed = updatedMaxSpeed;
        }
    }

    public void killAndRespawnPlayer()
    {
            explodeOnDeath();
            // The player always respawns facing world forward at the chosen respawn point.
            setInactiveAndBeginRespawnTimer(selectRespawnPoint(), Quaternion.Euler(0, 0, 0));  
    }

    ///////////GETTERS AND SETTERS/////////////////
    public bool canPlayerBeDamaged()
    {
        return this.canBeDamaged;
    }

    public void setPlayerCanBeDamaged(bool damageable)
    {
        this.canBeDamaged = damageable;
    }

    public void setUpdatedMaxSpeed(int speed)
    {
        this.updatedMaxSpeed = speed;
    }

    public int getUpdatedMaxSpeed()
    {
        return this.updatedMaxSpeed;
    }

    public void setCurrentSpeed(int speed)
    {
        this.currentSpeed = speed;
    }

    public int getCurrentSpeed()
    {
        return this.currentSpeed;
    }

    public int getDefaultMaxSpeed()
    {
        return this.defaultMaxSpeed;
    }

    public void setDefaultMaxSpeed(int speed)
    {
        this.defaultMaxSpeed = speed;
    }

    public void setTryingToBoost(bool boost)
    {
        this.tryingToBoost = boost;
    }

    public Rigidbody getRigidBody()
    {
        return this.rigidBody;
    }

    public int getPlayerVelocity()
    {
        // The speed is rounded to the nearest whole unit for display.
        return (int)Mathf.Round(rigidBody.velocity.magnitude);
    }

    private void updateUI()
    {
        // The Repeater is shown with unlimited ammo; other weapons show current over maximum ammo.
        this.textWeaponAmmo.text = gunController.getCurrentWeapon().getWeaponName().Equals("Repeater") ? gunController.getCurrentWeapon().getWeaponName() + ": Unlimited" : (gunController.getCurrentWeapon().getWeaponName() + ": " +
            gunController.getCurrentWeapon().getCurrentAmmo().ToString() + " / " + gunController.getCurrentWeapon().getMaxAmmo().ToString());
        this.textHealthBar.text = currentHealth.ToString() + "/" + currentMaxHealth.ToString();
    }

    private void updateCamera()
    {
        // The camera sits 20 units above and 10 units behind in world -Z, following position only
        // and never rotating.
        Vector3 offset = new Vector3(0f, 20f, -10f);
        mainCamera.transform.position = transform.position + offset;
    }

    /// <summary>
    /// A box with the collider's footprint and half its height is swept down up to 1 unit. The
    /// player counts as grounded only if the hit is within 0.75, so a hit at 0.8 still returns
    /// false.
    /// </summary>
    private bool isGrounded()
    {
        //actual check
        if (Physics.BoxCast(this.hitCollider.bounds.center, new Vector3(this.hitCollider.bounds.extents.x, this.hitCollider.bounds.extents.y / 2, this.hitCollider.bounds.extents.z), Vector3.down, out m_Hit, transform.rotation, 1f, layerMask))
        {
            if (m_Hit.distance > 0.75f)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }
}
