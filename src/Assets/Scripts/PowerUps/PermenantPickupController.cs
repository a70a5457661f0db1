using UnityEngine;

/// <summary>
/// A pickup that stays in the scene, turns nearly transparent while its respawn timer counts down,
/// and becomes collectable again when the timer reaches zero.
/// </summary>
public class PermenantPickupController : MonoBehaviour
{
    public static Vector3 spawnerDefaultPosition = new Vector3(0, 1000, 0);
    public Material m;
    public Color originalColor;
    public float respawnTime; //time in seconds before it respawn
    protected float spawnTime;

    public ActiveObjectSpawner activityRespawner;
    public BoostBar boostBar;

    private bool readyForPickup = false; //parameter for if the pickup is activated or not

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(15, 30, 45) * Time.deltaTime);

        checkForRespawn(); //check to see if the pickup can spawn back in
    }

    //when activated its pick up, it will become inactive and begin respawn timer
    public void setPickupInactiveAndRespawn()
    {
        readyForPickup = false;
        spawnTime = respawnTime;
    }

    //after the respawn timer reaches zero, the pickup will be active
    public void checkForRespawn()
    {
        // The boost bar always shows the seconds left, which is 0 once the pickup is ready.
        boostBar.setValue(spawnTime);
        if (!readyForPickup) //if not ready for pickup
        {
            //if the respawn time has not passed, remain inactive and transparent
            if (spawnTime > 0)
            {
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0.1f);
                readyForPickup = false;
                spawnTime -= Time.deltaTime;
            }
            else //else, transform back and become ready for pickup
            {
                m.color = originalColor;
                readyForPickup = true;
                // Clamp to zero so that overshooting below zero on the last deltaTime step never
                // shows as a negative value on the bar.
                spawnTime = 0;
            }
        }
    }

    public bool isReadyForPickup()
    {
        return readyForPickup;
    }
}
