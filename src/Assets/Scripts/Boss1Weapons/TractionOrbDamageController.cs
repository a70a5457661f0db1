/*
 * Damages a player or bot each physics step it stays inside this trigger. Each call removes 5
 * health through the target's getter and setter.
 */
using UnityEngine;

public class TractionOrbDamageController : MonoBehaviour
{
    //if collider has stayed in the bots trigger, damage/action is performed
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerController player = other.GetComponent<PlayerController>();

            // OnTriggerStay runs every physics step while the collider remains, so the loss is 5
            // per step, not per second.
            player.setCurrentHealth(player.getCurrentHealth() - 5);

        }

        if (other.CompareTag("Bot"))
        {
            BotController playerBot = other.GetComponent<BotController>();

            playerBot.setCurrentHealth(playerBot.getCurrentHealth() - 5);
        }
    }
}
