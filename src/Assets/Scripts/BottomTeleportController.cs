using UnityEngine;

/// <summary>
/// Paired with TopTeleportController: sends a player, or a bot that is seeking a teleporter, to the
/// top pad, 2 units along the way it faces.
/// </summary>
public class BottomTeleportController : MonoBehaviour
{
	public TopTeleportController top; 
	public TurretBoundaryController topBoundary;
	private float cooldown;
	public float currentCooldown;
	public bool used;
	// color changes
	private Material m;
	private Color originalColor;

	void Start()
	{
		cooldown = 1f;
		currentCooldown = cooldown;
		used = false;
		m = GetComponent<Renderer>().material;
		originalColor = m.color;
	}

	void Update()
	{
		// used to move spawn locations after player moved out of the corridor entry/exit
		if (!topBoundary.getTargetedPlayer() && !topBoundary.getTargetedBot() && used)
		{
			// The lock only counts down while topBoundary holds no player or bot, so the pad stays
			// red and unusable until the arrival area is clear.
			if (currentCooldown > 0)
			{
				m.color = new Color(.9f, 0f, .1f, .8f);
				currentCooldown -= Time.deltaTime;
			}
			else
			{
				m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 1f);
				currentCooldown = cooldown;
				used = false;
			}
		}
	}

	// called when object is 2 units away from the center, helps with problems when player is not moving
	void OnTriggerEnter(Collider other)
	{
		moveObjects(other);
	}

	// called on entry and exit of boundary, stay is here to continue to move pepole if they havnt been moved yet
	void OnTriggerStay(Collider other)
	{
		moveObjects(other);
	}

	private void moveObjects(Collider other)
	{
		// check for used - bool support for back and forth calls
		if (!used)
		{
			// used for moving player 
			if (other.CompareTag("Player"))
			{
				PlayerController player = other.GetComponent<PlayerController>();
				player.transform.position = top.transform.position + (player.transform.forward * 2);
				used = true; // this is used as a bug fix for moving back and forth in the mech
				currentCooldown = cooldown;
				top.used = true;
				// Both pads are locked, and the arrival pad for 3 seconds against this pad's 1, so
				// the object cannot bounce straight back.
				top.currentCooldown = 3f; // double the cooldown time so players cant infinitely spawn
			}
			// used for moving botBorg
			else if (other.CompareTag("Bot"))
			{
				BotController bot = other.GetComponent<BotController>();

				if (bot.seekingTeleporter) // did player pathfind to it - this prevents the botborg from getting stuck
				{
					// The bot's agent is switched off before its transform is moved and is not
					// switched back on here.
					bot.agent.enabled = false;
					bot.transform.position = top.transform.position + (bot.transform.forward * 2);
					used = true;
					currentCooldown = cooldown;
					top.used = true;
					top.currentCooldown = 3f; // double the cooldown time so players cant infinitely spawn
				}
			}
		}
	}
}
