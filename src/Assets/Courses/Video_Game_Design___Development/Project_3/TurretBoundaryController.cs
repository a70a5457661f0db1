/*
 * Tracks one player and one bot inside a trigger volume. Guns and mines read them through
 * getTargetedPlayer and getTargetedBot. A target is captured while it stays inside and released on
 * exit or when its object is deactivated.
 */
using UnityEngine;

public class TurretBoundaryController : MonoBehaviour
{
    private PlayerController player;
    private BotController bot;
    // Start is called before the first frame update
    void Start()
    {
        player = null;
        bot = null;
    }

    void OnTriggerStay(Collider other)
    {

        // Only the first player found is kept. Another player entering is ignored until the held
        // one leaves.
        if (other.CompareTag("Player") && player == null)
        {
            player = other.GetComponent<PlayerController>();
        }


        if (other.CompareTag("Bot") && bot == null)
        {
            bot = other.GetComponent<BotController>();
        }
    }

    void OnTriggerExit(Collider other)
    {

        // Exit clears the slot only when the leaving object is the one being held.
        if (other.CompareTag("Player") && other.GetComponent<PlayerController>() == player)
        {
            if (player != null) player = null;
        }

        if (other.CompareTag("Bot") && other.GetComponent<BotController>() == bot)
        {
            if (bot != null) bot = null;
        }

    }


    /// <summary>
    /// Returns null when no player is held.
    /// </summary>
    public PlayerController getTargetedPlayer()
    {
        if (player == null)
        {
            return null;
        }
        return player;
    }

    public BotController getTargetedBot()
    {
        if (bot == null)
        {
            return null;
        }
        return bot;
    }

    // Update is called once per frame
    void Update()
    {
        // A held object that is deactivated, such as a respawning bot, is dropped here so no
        // inactive object stays targeted.
        if (player != null)
        {
            if (!player.gameObject.activeSelf) player = null;
        }

        if (bot != null)
        {
            if (!bot.gameObject.activeSelf) bot = null;
        }
    }
}
