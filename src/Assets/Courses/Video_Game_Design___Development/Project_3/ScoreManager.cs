using UnityEngine;
using TMPro;

public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// The field is public, so other code can also write it directly.
    /// </summary>
    public int score;
    public TextMeshProUGUI scoreText;
    // Start is called before the first frame update
    void Start()
    {
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "Bots Destroyed: " + score.ToString();
    }

    /// <summary>
    /// The parameter shadows the field; this.score holds the running total.
    /// </summary>
    public void incrementScore(int score)
    {
        this.score += score;
    }

    public int getScore()
    {
        return score;
    }
}
