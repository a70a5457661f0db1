/*
 * Shows a killed-by message whenever no object tagged Player exists. It also shows a powerup
 * countdown while the timer set by setPowerupAndTimer is above zero.
 */
using UnityEngine;
using TMPro;

public class UITextManager : MonoBehaviour
{
    public TextMeshProUGUI killedByText;
    public TextMeshProUGUI powerupText;
    public Canvas killedByCanvas;
    public Canvas powerupCanvas;

    public string killedBy;
    public float timer;
    public string powerup;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            killedByCanvas.enabled = false;
        } else
        {
            killedByCanvas.enabled = true;
            // killedBy must be set before the player is gone. A null value would throw here.
            killedByText.text = "Killed by: " + killedBy.ToString();
        }

        if (timer > 0)
        {
            powerupCanvas.enabled = true;
            timer -= Time.deltaTime;
            // The countdown shows a rounded value. A timer of 2.4 shows 2.
            powerupText.text = powerup + ": " + Mathf.Round(timer).ToString();
        }
        else
        {
            powerupCanvas.enabled = false;
        }
    }

    /// <summary>
    /// Starts a new countdown, replacing any powerup already showing.
    /// </summary>
    public void setPowerupAndTimer(string powerup, float time)
    {
        this.powerup = powerup;
        timer = time;
    }
}
