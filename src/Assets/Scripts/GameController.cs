using UnityEngine;

/// <summary>
/// Raises training bot difficulty every 30 seconds of player time and resets it at second 1.
/// </summary>
public class GameController : MonoBehaviour
{
    // class definitions
    public GameManagerTimer gameManagerTimer;
    public PrefabLoader loader;
    public ScoreManager scoreManager;
    public UITextManager uiTextManager;
    public bool useVelocity = true; // vel || torque
    public int sceneIndex;

    // training bot dificulty progression (see below)
    public float initialBotDamageModifier = 0.5f;
    public float initialBotFireRateModifier = 1.25f;

    // remote regrouping point for training bots
    public Vector3 botRegroupPoint = new Vector3(0,0,0);

    /// <summary>
    /// Last whole second acted on, so each step runs once even though many frames round to the same
    /// second.
    /// </summary>
    private int time;
    // Used to increment the damage and fire rate of training bots in some of the training levels.
    // This leaves a small chance for training bots to eventually beat the user, but probably wont.
    private float maxDamageIncrease;
    private float maxFireRate;
    private float damageIncrease;
    private float fireRateIncrease;

    void Start()
    {
        // training level settings
        maxDamageIncrease = 1.5f;
        maxFireRate = .75f;
        damageIncrease = .1f;
        fireRateIncrease = .05f;

        time = 0;
    }

    void Update()
    {
        // Keep list of active Bots
        GameObject[] bots = GameObject.FindGameObjectsWithTag("Bot");

        // progress the bot difficulty as time moves on
        int currentTime = (int)Mathf.Round(gameManagerTimer.currentPlayerTime);
        // At second 0 time is also 0, so no step runs at the very start.
        if (currentTime % 30 == 0 && time != currentTime)
        {
            for (int i = 0; i < bots.Length; i++)
            {
                Weapon weapon = bots[i].GetComponent<BotController>().gunController.activeWeapon;
                
                // Damage rises by 0.1 per step until it reaches 1.5. Only then does the delay
                // between shots drop by 0.05 per step, down to 0.75. From 0.5 that takes about ten
                // steps, roughly 300 seconds.
                if (weapon.getBulletDamageModifier() < maxDamageIncrease)
                {
                    weapon.setBulletDamageModifier(weapon.getBulletDamageModifier() + damageIncrease);
                }
                else if (weapon.getTimeBetweenShotsModifier() > maxFireRate)
                {
                    weapon.setTimeBetweenShotsModifier(weapon.getTimeBetweenShotsModifier() - fireRateIncrease);
                }
            }
            time = currentTime;
        }
        // reset the values
        else if (currentTime == 1 && time != currentTime)
        {
            // Resets every bot present at second 1, which happens again each time the player timer
            // restarts.
            for (int i = 0; i < bots.Length; i++)
            {
                Weapon weapon = bots[i].GetComponent<BotController>().gunController.activeWeapon;

                weapon.setBulletDamageModifier(initialBotDamageModifier);
                weapon.setTimeBetweenShotsModifier(initialBotFireRateModifier);
            }
            time = currentTime;
        }
    }
}
