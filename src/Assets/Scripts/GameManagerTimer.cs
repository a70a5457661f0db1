using UnityEngine;
using TMPro;

/// <summary>
/// Tracks world time and the player's run time, and keeps the previous and longest runs.
/// </summary>
public class GameManagerTimer : MonoBehaviour
{
	public float worldTimer;
	public float currentPlayerTime;
	public float previousplayerTime;
	public float longestPlayerTime;
	public bool currentlyActive;
	public bool recordTime;
	public TextMeshProUGUI textCurrentTime;
	public TextMeshProUGUI textPreviousTime;
	public TextMeshProUGUI textLongestTime;

	void Start ()
	{	
		worldTimer = 0;
		currentPlayerTime = 0;
		previousplayerTime = currentPlayerTime;
		longestPlayerTime = currentPlayerTime;
		currentlyActive = true;
	}

	void Update ()
	{	
		// Outside timer - mainly used for checking Game Elapsed Time in the world
		worldTimer = worldTimer + Time.deltaTime;

		// player timer - this happens per time the user gets hit
		if (currentlyActive)
		{
			// Counts only while currentlyActive. Once it is cleared, a single frame with
			// recordTime set stores the run.
			currentPlayerTime = currentPlayerTime + Time.deltaTime;
		}
		else if (recordTime)
		{
			// set the times
			previousplayerTime = currentPlayerTime;

			// compare to longest - this doesnt really seem to matter for user training since this includes idle time at login screen
			// useful for scoring, dare I say, multiplayer
			if (currentPlayerTime > longestPlayerTime)
			{
				longestPlayerTime = currentPlayerTime;
			}

			// set current time back to zero, only want to time while user is actively training
			currentPlayerTime = 0;
			// Cleared so later inactive frames do not overwrite previousplayerTime with the zeroed
			// current time.
			recordTime = false;
		}

		// update UI
		updateUI();
	}

	private void updateUI()
	{
		// Shown rounded to whole seconds, so 29.6 shows as 30. GameController rounds the same way.
		textCurrentTime.text = "Current Time: " + Mathf.Round(currentPlayerTime).ToString();
		textPreviousTime.text = "Previous Time: " + Mathf.Round(previousplayerTime).ToString();
		textLongestTime.text = "Longest Time: " + Mathf.Round(longestPlayerTime).ToString();
	}
}
