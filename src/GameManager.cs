/*
 * Keeps game state in statics plus an Instance set in Awake, and runs the flow from menu through
 * play to game over. Start freezes time, StartGame restores it and shows the HUD, and pausing or
 * game over nearly stops time again. GameOver reads the score from the StuntDetect on "F1". The
 * class also handles help, coin rewards, ads and scene changes.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{

    public static GameManager Instance;
    public GameObject Player;
    public static bool hasGameStarted;
    public static bool hasGameEnded;

    public static string prefHighScoreName = "score";


    public bool quickStart;
    public bool noSound;

    public static bool unlimitedTime;

    public static bool isPaused;

    public static int timesVidCalled;
    public int collectedMoney;

    bool helpOn;

    public static int maxNumberOfExplosionsOnScreenAtOnce = 10;

    public delegate void BellRang();
    public static event BellRang OnBellRang;

    private void Awake()
    {
        hasGameStarted = false;
        hasGameEnded = false;

        // Other scripts reach the manager through this; the last instance to wake wins.
        Instance = this;

        Player = GameObject.Find("F1");

    }

    public void ReloadGame()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }

    void Start()
    {
        if (noSound)
        {
            AudioListener.volume = 0;
        }
        // Time stays frozen until StartGame or UnPauseGame sets it back to 1.
        Time.timeScale = 0;

        Application.targetFrameRate = 30;

    }

    public void LoadStore()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorralio.goatpro");
    }

    public void StartGame()
    {

        if (PlayerPrefs.GetInt("Unlock") != 1)
        {

        }

      



        StartCoroutine(iStartGame());

    }

    IEnumerator iStartGame()
    {


        Time.timeScale = 1;

        XPBannerAds.Instance.AdmobShowBannerAd(false);

        UIManager.Instance.ShowHud();

        // This runs after timeScale is back to 1, so the 0.1 s delay passes normally.
        yield return new WaitForSeconds(.1f);

        hasGameStarted = true;

        // A missing "Help" pref reads as 0, so help opens automatically only on the first start.
        if (PlayerPrefs.GetInt("Help") == 0)
        {
            ToggleHelp();
            PlayerPrefs.SetInt("Help", 1);
        }

     

        XPBannerAds.Instance.RequestAdmobInter();

    }

    public void PauseGame()
    {
        isPaused = true;
        Debug.Log("Game Paused");
        // A tiny scale rather than 0 is used to halt gameplay here.
        Time.timeScale = 0.000001f;
        UIManager.Instance.ShowPause();
    }

    public void UnPauseGame()
    {

        // Unpausing before the first start also starts the game.
        if (!hasGameStarted)
        {
            StartGame();
        }

        isPaused = false;
        Time.timeScale = 1;
        UIManager.Instance.ShowHud();
    }

    public void GameOver()
    {

        XPBannerAds.Instance.AdmobShowBannerAd(true);

        if (GameObject.Find("VIDS") != null)
        {
            // The interstitial is shown only when the VIDS object exists and its Load returns
            // false.
            if (GameObject.Find("VIDS").GetComponent<AdColonyTest>().Load() == false)
            {
                XPBannerAds.Instance.DisplayInterstial();
            }
        }


        float currentScore = Player.GetComponent<StuntDetect>().score;


        UIManager.Instance.ShowGameOver(currentScore);
        hasGameStarted = false;

        Time.timeScale = 0.000001f;

    }

    public void ToggleHelp()
    {

        if (helpOn)
        {
            UIManager.Instance.DoHelp(false);
            helpOn = false;
        }
        else
        {
            UIManager.Instance.DoHelp(true);
            helpOn = true;
        }
    }

    public void CollectCoinsAndAddCash()
    {
        if(XPSettings.isBoughtVersion || PlayerPrefs.GetInt("Unlock") == 1)
        {

            // A pickup is worth 30 in bought or unlocked versions and 10 otherwise.
            collectedMoney += 30;
        }
        else
        {
            collectedMoney += 10;
        }
        
      
    }

    public void QuitMac()
    {
        Application.Quit();
    }

    public void QuitMenu()
    {

        // Time.timeScale persists across scene loads, so it is reset before leaving a near-stopped
        // game.
        Time.timeScale = 1;
        XPSettings.CurrentLevelToLoad = "MenuChooseBike";
        Application.LoadLevel("Loader");

    }

    public int GetBestScore()
    {
        // Returns 0 when no score has been saved yet.
        if (PlayerPrefs.HasKey(prefHighScoreName))
            return PlayerPrefs.GetInt(prefHighScoreName);
        else
            return 0;
    }
}
