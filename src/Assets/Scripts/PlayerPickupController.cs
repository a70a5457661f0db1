/*
 * Applies the pickup the player's trigger touches, chosen by the other collider's tag, to the
 * sibling PlayerController or its WeaponController. Pickups that have isReadyForPickup are
 * deactivated to respawn when used, while the others are destroyed. Most effects apply only while
 * the stat is below its cap, and a pickup that isn't used stays in place. Both timed effects run
 * as coroutines that set a player flag, wait, then clear it.
 */
using UnityEngine;
using System.Collections;

public class PlayerPickupController : MonoBehaviour
{
	private PlayerController player;
	private bool hasTemporarySpeed;
	/// <summary>
	/// Extra max speed added through the branches taken while hasTemporarySpeed is true. It counts
	/// toward the cap check there.
	/// </summary>
	private int speedMod;

	void Start()
	{
		player = GetComponent<PlayerController>();
		hasTemporarySpeed = false;
		speedMod = 0;
	}

	private void OnTriggerEnter(Collider other) 
	{
		if (other.CompareTag("HealPickup"))
		{
			HealPickup health = other.GetComponent<HealPickup>();

			// The pickup is taken only when it is ready and the player is hurt, so at full health
			// it stays in place.
			if (health.isReadyForPickup() && player.getCurrentHealth() < player.getCurrentMaxHealth())
			{
				// Restore player health with max of player max health
				if (player.getCurrentHealth() + health.healthRestore > player.getCurrentMaxHealth())
				{
					// Health is clamped to the max: current 80, max 100, restore 30 gives 110, so
					// health is set to 100.
					player.setCurrentHealth(player.getCurrentMaxHealth());
				}
				else
				{
					player.setCurrentHealth(player.getCurrentHealth() + health.healthRestore);
				}

				health.setPickupInactiveAndRespawn();
			}

		}
		else if (other.CompareTag("MaxHealthPickup"))
		{
			MaxHealthPickup healthUp = other.GetComponent<MaxHealthPickup>();

			if (healthUp.isReadyForPickup())
			{
				if (player.getCurrentMaxHealth() + healthUp.healthIncrease <= player.getDefaultMaxHealth() + healthUp.maxHealthIncrease)
				{
					player.setCurrentMaxHealth(player.getCurrentMaxHealth() + healthUp.healthIncrease);
					player.healthBar.setMaxHealth(player.getCurrentMaxHealth());
					healthUp.setPickupInactiveAndRespawn();
				} 
				else 
				{
					// A partial step fills up to the cap. With default 100, maxHealthIncrease 50,
					// increase 20 and current 140, the sum is 160, so max becomes 150. At 150
					// neither branch runs and the pickup stays.
					if (player.getCurrentMaxHealth() != player.getDefaultMaxHealth() + healthUp.maxHealthIncrease 
					&& player.getCurrentMaxHealth() < (player.getDefaultMaxHealth() + healthUp.maxHealthIncrease))
					{
						player.setCurrentMaxHealth(player.getDefaultMaxHealth() + healthUp.maxHealthIncrease);
						player.healthBar.setMaxHealth(player.getDefaultMaxHealth() + healthUp.maxHealthIncrease);
						healthUp.setPickupInactiveAndRespawn();
					}
				}
			}

		}
		else if (other.CompareTag("SpeedPickup"))
		{
			SpeedPickup speed = other.GetComponent<SpeedPickup>();

			if (speed.isReadyForPickup())
			{
				// The cap for speed pickups is the default max speed plus maxSpeedIncrease,
				// checked before the increase is added.
				if (player.getUpdatedMaxSpeed() < player.getDefaultMaxSpeed() + speed.maxSpeedIncrease)
				{
					if (!hasTemporarySpeed)
					{
						player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() + speed.currentSpeedIncrease);
						player.setCurrentSpeed(player.getUpdatedMaxSpeed());
						speed.setPickupInactiveAndRespawn();
					}
					else
					{
						// Here speedMod is added to the updated max for the cap check, and it
						// grows by each increase taken.
						if (player.getUpdatedMaxSpeed() + speedMod <= player.getDefaultMaxSpeed() + speed.maxSpeedIncrease)
						{
							speedMod += speed.currentSpeedIncrease;
							player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() + speed.currentSpeedIncrease);
							speed.setPickupInactiveAndRespawn();
						}
					}
				}
			}

		}
		else if (other.CompareTag("TemporarySpeedPickup"))
		{
			TemporarySpeedPickup temporarySpeed = other.GetComponent<TemporarySpeedPickup>();

			if (temporarySpeed.isReadyForPickup())
			{
				// This pickup has no cap: whenever it is ready it is consumed and the boost
				// coroutine starts.
				temporarySpeed.setPickupInactiveAndRespawn();
				StartCoroutine(setUnlimitedBoost(temporarySpeed.speedIncrease, temporarySpeed.duration));
			}

		}
		else if (other.CompareTag("ScrapHealthPickup"))
		{
			ScrapHealthPickup scrapHealth = other.GetComponent<ScrapHealthPickup>();

			// Scrap pickups skip the readiness check and are destroyed rather than respawned. A
			// full increase is added only if it fits under default max plus maxHealthIncrease.
			if (player.getCurrentMaxHealth() + scrapHealth.healthIncrease <= player.getDefaultMaxHealth() + scrapHealth.maxHealthIncrease)
			{
				print("hello");
				player.setCurrentMaxHealth(player.getCurrentMaxHealth() + scrapHealth.healthIncrease);
				player.healthBar.setMaxHealth(player.getCurrentMaxHealth());
				scrapHealth.destroyObject();
			}
			else 
			{
				// Unlike the max health branch, this sets max health to exactly the cap whenever
				// it differs from it.
				if (player.getCurrentMaxHealth() != player.getDefaultMaxHealth() + scrapHealth.maxHealthIncrease)
				{
					print("second hello");
					player.setCurrentMaxHealth(player.getDefaultMaxHealth() + scrapHealth.maxHealthIncrease);
					player.healthBar.setMaxHealth(player.getDefaultMaxHealth() + scrapHealth.maxHealthIncrease);
					scrapHealth.destroyObject();
				}
			}

		}
		else if (other.CompareTag("ScrapSpeedPickup"))
		{
			ScrapSpeedPickup scrapSpeed = other.GetComponent<ScrapSpeedPickup>();

			if (player.getUpdatedMaxSpeed() < player.getDefaultMaxSpeed() + scrapSpeed.maxSpeedIncrease)
			{
				if (!hasTemporarySpeed)
				{
					player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() + scrapSpeed.currentSpeedIncrease);
					player.setCurrentSpeed(player.getUpdatedMaxSpeed());
					scrapSpeed.destroyObject();
				}
				else
				{
					if (player.getUpdatedMaxSpeed() + speedMod <= player.getDefaultMaxSpeed() + scrapSpeed.maxSpeedIncrease)
					{
						speedMod += scrapSpeed.currentSpeedIncrease;
						player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() + scrapSpeed.currentSpeedIncrease);
						scrapSpeed.destroyObject();
					}
				}
			}

		}
		else if (other.CompareTag("BulletDamagePickup"))
		{
			BulletDamagePickup bulletDamage = other.GetComponent<BulletDamagePickup>();

			// WeaponController adds the passed value to its modifier and reapplies it to the
			// current weapon every frame. Each pickup therefore stacks one increase while the
			// modifier is below the maximum.
			if (player.gunController.getBulletDamageModifier() < bulletDamage.getMaxDamageIncrease())
			{
				player.gunController.setBulletDamageModifier(bulletDamage.getDamageIncrease());
				bulletDamage.destroyObject();
			}

		}
		else if (other.CompareTag("BulletSpeedPickup"))
		{
			BulletSpeedPickup bulletSpeed = other.GetComponent<BulletSpeedPickup>();

			if (player.gunController.getBulletSpeedModifier() < bulletSpeed.getMaxSpeedIncrease())
			{
				player.gunController.setBulletSpeedModifier(bulletSpeed.getSpeedIncrease());
				bulletSpeed.destroyObject();
			}

		}
		else if (other.CompareTag("TimeBetweenShotsPickup"))
		{
			TimeBetweenShotsPickup timeBetweenShots = other.GetComponent<TimeBetweenShotsPickup>();

			// The time-between-shots setter subtracts, so this cap is a floor. Each pickup lowers
			// the modifier by getTimeDecrease while it is above getMaxTimeDecrease.
			if (player.gunController.getTimeBetweenShotsModifier() > timeBetweenShots.getMaxTimeDecrease())
			{
				player.gunController.setTimeBetweenShotsModifier(timeBetweenShots.getTimeDecrease());
				timeBetweenShots.destroyObject();
			}

		}
		else if (other.CompareTag("Invincibility"))
		{
			InvincibilityPickup invincible = other.GetComponent<InvincibilityPickup>();

			// The pickup is taken only while the player can be damaged, so one touched during
			// active invincibility stays in the world.
			if (player.canPlayerBeDamaged())
			{
				StartCoroutine(setInvincibility(invincible.duration));
				invincible.destroyObject();
			}
			
		}
		else if (other.CompareTag("WeaponUpgrade"))
		{
			WeaponUpgradePickup weaponUpgrade = other.GetComponent<WeaponUpgradePickup>();
			Weapon weapon = player.gunController.getCurrentWeapon();

			if (weapon.getWeaponUpgradeLevel() < weaponUpgrade.getMaxLevelIncrease())
			{
				// set the weapon level
				weapon.setWeaponUpgradeLevel(weapon.getWeaponUpgradeLevel() + weaponUpgrade.getLevelIncrease());
				// destroy object w/o respawn
				weaponUpgrade.destroyObject();
			}

		}
		else if (other.CompareTag("WeaponPickup"))
		{
			WeaponPickup weaponPickup = other.GetComponent<WeaponPickup>();
			WeaponController gunController = player.gunController;

			if (weaponPickup.isReadyForPickup())
			{
				// check inven if weapon is not loaded and assign to respective weapon
				if (gunController.inventory[weaponPickup.weaponIndex] == null)
				{
					// weaponIndex picks the inventory slot. An empty slot gets WeaponController's
					// own instance for that index, and WeaponController.Start fills slot 0 with
					// the machine gun.
					switch(weaponPickup.weaponIndex)
					{
						case 1:
							gunController.inventory[1] = gunController.shotgun;
							break;
						case 2:
							gunController.inventory[2] = gunController.railgun;
							break;
						case 3:
							gunController.inventory[3] = gunController.mineLayer;
							break;
						case 4:
							gunController.inventory[4] = gunController.pushBack;
							break;
						case 5:
							gunController.inventory[5] = gunController.cannon;
							break;
						}
					weaponPickup.setPickupInactiveAndRespawn();
				}
				// check if ammo < max ammo and set to max ammo
				else
				{
					Weapon weapon = gunController.inventory[weaponPickup.weaponIndex];

					// An owned weapon is refilled to max ammo only if it is below max. A full
					// weapon leaves the pickup in place.
					if (weapon.getCurrentAmmo() < weapon.getMaxAmmo())
					{
						weapon.setCurrentAmmo(weapon.getMaxAmmo());
						weaponPickup.setPickupInactiveAndRespawn();
					}	
				}
			}
		}
	}

	/// <summary>
	/// Finds the GameController by tag to show the timer message, then holds player.unlimitedBoost
	/// true for duration seconds of scaled time.
	/// </summary>
	public IEnumerator setUnlimitedBoost(int speed, int duration)
	{
		// display the message
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().uiTextManager.setPowerupAndTimer("Unlimited Boost", duration);
		player.unlimitedBoost = true;
		// wait n seconds
		yield return new WaitForSeconds(duration);
		// revert to original (default) boost
		player.unlimitedBoost = false;
	}

	/// <summary>
	/// Same pattern as setUnlimitedBoost: damage is turned off for duration seconds and turned back
	/// on afterwards.
	/// </summary>
	public IEnumerator setInvincibility(int duration)
	{
		// display the message
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().uiTextManager.setPowerupAndTimer("Invulnerability", duration);
		player.setPlayerCanBeDamaged(false);
		// wait n seconds
		yield return new WaitForSeconds(duration);
		// player can be damaged again
		player.setPlayerCanBeDamaged(true);
	}
}
