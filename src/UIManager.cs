using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens and closes the HUD, pause, game-over and help panels and writes the hint and score
/// texts; a single instance is kept in Instance.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameObject hud, pause, gameOver, help;
    public Text info, score, bestScore;

    void Awake()
    {
        Instance = this;
    }

    public void ShowHud()
    {
        Show(hud);
    }

    public void ShowPause()
    {
        Show(pause);
    }

    /// <summary>
    /// Saves the score as the best one when it beats it, then shows both.
    /// </summary>
    public void ShowGameOver(float currentScore)
    {
        int best = GameManager.Instance.GetBestScore();
        if (currentScore > best)
        {
            best = (int)currentScore;
            PlayerPrefs.SetInt(GameManager.prefHighScoreName, best);
        }
        score.text = "Score : " + currentScore;
        bestScore.text = "Best : " + best;
        Show(gameOver);
    }

    public void DoHelp(bool on)
    {
        help.SetActive(on);
    }

    public void ShowInfo(string text)
    {
        info.text = text;
    }

    void Show(GameObject panel)
    {
        hud.SetActive(panel == hud);
        pause.SetActive(panel == pause);
        gameOver.SetActive(panel == gameOver);
    }
}
