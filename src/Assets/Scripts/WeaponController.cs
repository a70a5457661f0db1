using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Turns the gun toward stick aim, fires the current weapon and holds the inventory and the pickup
/// modifiers.
/// </summary>
public class WeaponController : MonoBehaviour
{
	private float turnSpeedTime;
	private float turnSmoothVelocity;
	private bool isFiring;
	public Transform firePoint;
	
	public Weapon currentWeapon;
	public Weapon machineGun;
	public Weapon shotgun;
	public Weapon railgun;
	public Weapon mineLayer;
	public Weapon pushBack;
	public Weapon cannon;
	public int changeWeaponIndex;
	public Weapon[] inventory;

	private Quaternion previousRotation;
	private Vector3 previousDirection;
	private Vector3 lookPos;
	private float currentCameraLockTime;
	private float defaultLockTime;
	private bool startedAiming;
	public LayerMask layer;
	private RaycastHit hit;

	private float bulletDamageModifier;
	private float bulletSpeedModifier;
	private float timeBetweenShotModifier;
	private PlayerControls controls;
    private Vector2 aim;

	// Input Action bindings
	private void Awake()
    {
        controls = new PlayerControls();
        // aim holds the last stick value and is zeroed on cancel, so FixedUpdate treats a released
        // stick as not aiming.
        controls.Player.Aim.performed += ctx => aim = ctx.ReadValue<Vector2>();
        controls.Player.Aim.canceled += ctx => aim = Vector2.zero;
    }

    private void OnEnable()
    {
        // Awake runs before OnEnable, so controls already exists here.
        controls.Player.Enable();
    }

    private void OnDisable()
    {
        controls.Player.Disable();
    }

	void Start()
    {
		startedAiming = false;
		lookPos = new Vector3(0,firePoint.position.y,0);
		defaultLockTime = .1f;
		currentCameraLockTime = defaultLockTime;
		turnSpeedTime = .05f; //lower number is more responsive

		// init the weapons
		machineGun = gameObject.AddComponent(typeof(MachineGun)) as MachineGun;
		shotgun = gameObject.AddComponent(typeof(Shotgun)) as Shotgun;
		railgun = gameObject.AddComponent(typeof(Railgun)) as Railgun;
		mineLayer = gameObject.AddComponent(typeof(MineLayer)) as MineLayer;
		pushBack = gameObject.AddComponent(typeof(PushBackGun)) as PushBackGun;
		cannon = gameObject.AddComponent(typeof(Cannon)) as Cannon;

		// modifiers
		bulletDamageModifier = 1f;
		bulletSpeedModifier = 1f;
		timeBetweenShotModifier = 1f;

		// init a start weapon
		changeWeaponIndex = 0;
		// Six slots, and only slot 0 is filled at start.
		inventory = new Weapon[] {machineGun, null, null, null, null, 
				   null};
		currentWeapon = inventory[0];
		currentWeapon.setBulletColor(new Color(0f,0f,1f));
		currentWeapon.setWeaponOwner("Player");
	}

	void Update()
	{
		// Apply the pickup modifiers to the current weapon
		currentWeapon.setBulletDamageModifier(bulletDamageModifier);
		currentWeapon.setBulletSpeedModifier(bulletSpeedModifier);
		currentWeapon.setTimeBetweenShotsModifier(timeBetweenShotModifier);
	}

	void FixedUpdate()
	{
		// Draw the aim ray up to the last hit point
		float distance = Mathf.Abs((transform.position - hit.point).magnitude);
		Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * distance, Color.yellow);

        Vector3 f = new Vector3(aim.x,0f,aim.y).normalized;
		if (f.sqrMagnitude > 0f)
        {
			// drawing ray while currently aiming
			startedAiming = true;
			currentCameraLockTime -= Time.deltaTime;
			
			// Yaw with z as forward: an aim of (1,0) gives 90 degrees.
			float targetAngle = Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg;
			float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSpeedTime);
			Quaternion newRotation = Quaternion.Euler(0f, angle, 0f);
			transform.rotation = newRotation;
			
			// The lock timer restarts whenever the aim changes, so the raycast runs only after the
			// aim holds steady for defaultLockTime (0.1 s).
			if (previousRotation != newRotation 
				&& previousDirection != f)
			{
				// Case: User is moving about while in the middle of aiming
				currentCameraLockTime = defaultLockTime;
			}
			previousDirection = f;
			previousRotation = newRotation;

			// Unity raycastAll hit work around, raycast didnt hit all objects
			if (currentCameraLockTime <= 0)
			{
				if (Physics.Raycast (transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, ~layer))
				{
					lookPos=hit.point;
				}
				currentCameraLockTime = -1f; // set to -1 so the Raycast wont run again in the update phase
			}
		}
		else if (startedAiming)
		{
			// finished aiming
			// Steps:
			// - look at the last ray made RE: lookPos with current gun rotation
			// - reset cameralock
			transform.LookAt(lookPos);
			currentCameraLockTime = defaultLockTime;
		}

		// Always updates the weapon with the current firing state
		currentWeapon.Fire(isFiring, firePoint, transform.rotation);
	}

	public void changeWeapon()
	{
		// get next weapon index
		for (int i = changeWeaponIndex+1; i <= inventory.Length; i++)
		{
			if (i == inventory.Length)
			{
				i=0;
			}

			if (inventory[i] != null)
			{
				currentWeapon = inventory[i];
				changeWeaponIndex = i;
				break;
			}
		}
		
		// Reset on every switch, so whichever weapon is picked uses the player's bullet color and
		// owner.
		currentWeapon.setBulletColor(new Color(0f,0f,1f));
		currentWeapon.setWeaponOwner("Player");
	}

	public Weapon getCurrentWeapon()
	{
		return currentWeapon;
	}

	// Getters and setter
	public void setIsFiring(bool firing)
	{
		isFiring = firing;
	}

	public bool getIsFiring()
	{
		return isFiring;
	}

	public void setLookPosition(Vector3 pos)
	{
		lookPos = pos;
	}

	public float getBulletDamageModifier()
	{
		return bulletDamageModifier;
	}

	public float getBulletSpeedModifier()
	{
		return bulletSpeedModifier;
	}

	public float getTimeBetweenShotsModifier()
	{
		return timeBetweenShotModifier;
	}

	public void setBulletDamageModifier(float mod)
	{
		// These setters add or subtract deltas rather than assign: 1 plus 0.2 gives 1.2.
		bulletDamageModifier += mod;
	}

	public void setBulletSpeedModifier(float mod)
	{
		bulletSpeedModifier += mod;
	}

	public void setTimeBetweenShotsModifier(float mod)
	{
		// Subtracts, so a positive argument shortens the delay between shots.
		timeBetweenShotModifier -= mod;
	}
}
