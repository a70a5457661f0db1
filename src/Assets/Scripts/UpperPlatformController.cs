/*
 * Fades this platform to 0.1 alpha while the Player-tagged object is below it and restores the
 * original color otherwise. The player is fetched by tag whenever the reference is null.
 */
using UnityEngine;

public class UpperPlatformController : MonoBehaviour
{
	private PlayerController player;
	private Material m;
	private Color originalColor;

	
	void Start()
	{
		m = GetComponent<Renderer>().material;
		originalColor = m.color;
	}
	void Update()
	{
		if (player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		}

		if (player.transform.position.y < transform.position.y)
		{
			m.color = new Color(originalColor.r, originalColor.g, originalColor.b, .1f);
		}
		else
		{
			m.color = originalColor;
		}
	}
}
