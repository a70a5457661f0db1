/*
 * Cycles a laser wall between 4 time units on and 8 off. The wall is opaque when on and invisible
 * when off, with a faint flash in the final 2 units before it turns back on. While on, it drains 2
 * health from a damageable player for each physics step they stay inside.
 */
using UnityEngine;

public class laserWallController : MonoBehaviour
{
    // Start is called before the first frame update

    private float offTimer;
    private float onTimer;
    private float currentTimer;
    public bool isOn;

    private Material m;
    private Color originalColor;
    void Start()
    {
        offTimer = 8;
        onTimer = 4;
        // The wall starts in the on phase with the full 4 units.
        currentTimer = onTimer;
        isOn = true;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (isOn)
        {
            if (currentTimer > 0)
            {
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 1.0f);
                currentTimer -= Time.deltaTime;
            }
            else
            {
                // A phase ends on the first frame the timer is at or below zero. The next phase's
                // full length is loaded then.
                currentTimer = offTimer;
                isOn = false;
            }
        }
        else
        {
            if (currentTimer > 0)
            {
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0.0f);

                // During the last 2 units of the off phase, alpha 0.2 overrides the invisible
                // color as a warning.
                if (currentTimer < 2)
                {
                    if (currentTimer > 0)
                    {
                        m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0.2f);
                    }
                }

                currentTimer -= Time.deltaTime;
            }
            else
            {
                currentTimer = onTimer;
                isOn = true;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (isOn)
            {
                PlayerController player = other.GetComponent<PlayerController>();
                // Damage applies only when canPlayerBeDamaged allows it, and only during the on
                // phase.
                if (player.canPlayerBeDamaged())
                {
                    player.setCurrentHealth(player.getCurrentHealth() - 2);
                    player.setLastDamagedBy("Laser Wall");
                }
            }
        }
    }
}
