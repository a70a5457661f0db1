/*
 * Takes 1 health from a player for each physics step they stay in the trigger, and records "Fire"
 * as the last damage source.
 */
using UnityEngine;

public class UnbreakableWallDamageBoundary : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            PlayerController player = other.GetComponent<PlayerController>();
            player.setCurrentHealth(player.getCurrentHealth() - 1);
            player.setLastDamagedBy("Fire");
        }
    }

}
