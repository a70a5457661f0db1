using UnityEngine;

/// <summary>
/// Each physics step pulls whichever player and bot the boundary currently reports toward this
/// object, in the XZ plane only, so height is never changed.
/// </summary>
public class TractionOrbController : MonoBehaviour
{
    public TurretBoundaryController tractionBoundary; //object representing the targeted robots
    //Note that these are private fields such that a player is targeted when they enter the boundary,
    //and the robot stays pulled to them while they remain in there; they do not, however, switch instantly to the robot closest/farthest.
    private PlayerController player;
    private BotController bot;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    //once per physics frame
    void FixedUpdate()
    {
        //get the player(s) in the zone
        player = tractionBoundary.getTargetedPlayer();
        bot = tractionBoundary.getTargetedBot();
        if (player != null)
        {
            Rigidbody rb = player.GetComponent<Rigidbody>();
            //get (x,z) coordinates of both objects
            //Swap the Y-axis out for the Z (in THIS case) since we are working in the XZ plane.
            Vector2 playerPos = new Vector2(player.transform.position.x, player.transform.position.z);
            Vector2 robotPos = new Vector2(transform.position.x, transform.position.z);

            //move the player towards the robot, and also in the XZ plane
            rb.AddForce((new Vector3(robotPos.x, 0, robotPos.y) - new Vector3(playerPos.x, 0, playerPos.y)) * 0.05f, ForceMode.VelocityChange);
        }

        if (bot != null)
        {
            Rigidbody rbBot = bot.GetComponent<Rigidbody>();
            //get (x,z) coordinates of both objects
            //Swap the Y-axis out for the Z (in THIS case) since we are working in the XZ plane.
            Vector2 botPos = new Vector2(bot.transform.position.x, bot.transform.position.z);
            Vector2 robotPos = new Vector2(transform.position.x, transform.position.z);

            //move the player towards the robot, and also in the XZ plane
            rbBot.AddForce((new Vector3(robotPos.x, 0, robotPos.y) - new Vector3(botPos.x, 0, botPos.y)) * 0.1f, ForceMode.VelocityChange);
        }
    }
}
