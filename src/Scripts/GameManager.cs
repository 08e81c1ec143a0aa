/*
 * Coordinates a single run. Start restores the saved coin total, seeds the bird-ownership keys in
 * PlayerPrefs and reapplies the last selected skin. FourLives or ThreeLives then sets the life
 * count and starts every subsystem once. Each hit reported through IncreaseGameOver is compared
 * with lives. When the hit count reaches lives, the coins earned this run are added to the stored
 * total, the score and high score are saved and reported, and the game over panel is shown.
 * ResetGame reloads the scene after a short delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    private bool gameStarted;
    /// <summary>
    /// Counts hits taken rather than acting as a flag; the run ends once it reaches lives.
    /// </summary>
    private int gameOver;
    /// <summary>
    /// Set only by FourLives or ThreeLives, and stays 0 before either of them is called.
    /// </summary>
    private int lives;
    private int coins;
    public GameObject SpawnTree;
    public GameObject PtakManager;
    private GameObject ptakBehaviour;
    public GameObject treeStart;
    public GameObject UIManager;
    public GameObject ScoreManager;
    public GameObject SkinsManager;
    public GameObject SecurityPanel;
    public GameObject HidingPanel;
    public GameObject TimeCounter;

    private void Awake()
    {
        gameStarted = false;
    }
    // Use this for initialization
    void Start ()
    {
        UIManager.GetComponent<UIManager>().SecurityPanelHideShow(true);
        Invoke("HidingPanelDestroy", 0.45f);
        gameOver = 0;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (PlayerPrefs.HasKey("Coins"))
        {
            coins = PlayerPrefs.GetInt("Coins");
        }
        else
        {
            coins = 0;
            PlayerPrefs.SetInt("Coins", coins);
        }
        SavedBirds();
        SkinsManager.GetComponent<SkinsManag>().LastSelected();
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void IncreaseGameOver()
    {
        gameOver++;
        GameOver();
    }
    /// <summary>
    /// Sets the hit count directly; for example, passing the current lives value ends the run at
    /// once.
    /// </summary>
    public void IncreaseGameOver(int k)
    {
        gameOver = k;
        GameOver();
    }
    public int ReturnGameOver()
    {
        return gameOver;
    }
    private void StartGame()
    {
        // This guard stops a second call from restarting the subsystems or fetching the bird
        // again.
        if (!gameStarted)
        {
            // Fetched here rather than in Start, so it reflects whichever bird the skin menu left
            // active.
            ptakBehaviour = PtakManager.GetComponent<PtakManag>().ReturnBird();
            gameStarted = true;
            UIManager.GetComponent<UIManager>().StartGame();
            treeStart.GetComponent<treeStart>().StartGame();
            SpawnTree.GetComponent<SpawnTree>().StartGame();
            ptakBehaviour.GetComponent<ptakBehaviour>().StartGame();
            SecurityPanel.SetActive(true);
        }
    }
    public void ShowRank()
    {
        Social.ShowLeaderboardUI();
    }
    public void ResetGame()
    {
        UIManager.GetComponent<UIManager>().GameOverPanelHide();
        UIManager.GetComponent<UIManager>().SecurityPanelHideShow(false);
        Invoke("ResetScene", 0.5f);
    }
    private void GameOver()
    {
        // With lives = 3, the third hit ends the run, because gameOver 3 > 2.
        if (gameOver > lives-1)
        {
            SecurityPanel.SetActive(false);
            // Re-reads the stored total so that coins spent in the shop since Start are kept
            // rather than overwritten.
            coins = PlayerPrefs.GetInt("Coins");
            coins += ScoreManager.GetComponent<ScoreManag>().ReturnCoins();
            PlayerPrefs.SetInt("Coins", coins);
            
            ScoreManager.GetComponent<ScoreManag>().GameOver();
            int score = ScoreManager.GetComponent<ScoreManag>().ReturnScore();
            PlayerPrefs.SetInt("Score", score);
            // The high score is only ever raised; a missing key counts as having no record yet.
            if(PlayerPrefs.HasKey("HighScore"))
            {
                if(score > PlayerPrefs.GetInt("HighScore"))
                {
                    PlayerPrefs.SetInt("HighScore", score);
                }
            }
            else
            {
                PlayerPrefs.SetInt("HighScore", score);
            }
            Social.ReportScore(score, "HighScore", success => Debug.Log("ReportScore " + success));
            UIManager.GetComponent<UIManager>().GameOverPanelShow();
        }
    }
    public void ResetScene()
    {
        // Time scale is reset before reloading because it persists across scene loads.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Scene1");
    }
    public void FourLives()
    {
        lives = 4;
        UIManager.GetComponent<UIManager>().HideStartPanel();
        StartGame();
    }
    public void ThreeLives()
    {
        lives = 3;
        UIManager.GetComponent<UIManager>().HideStartPanel();
        StartGame();
        
    }
    public int ReturnLives()
    {
        return lives;
    }
    public int ReturnCoins()
    {
        return PlayerPrefs.GetInt("Coins");
    }
    public void SavedBirds()
    {
        if (PlayerPrefs.HasKey("Birds"))
        {

        }
        else
        {
            // On first launch, Bird0 is marked 2 (selected) and Bird1 to Bird5 are marked 0. These
            // match the states SkinsManag reads: 0 not owned, 1 owned, 2 selected.
            PlayerPrefs.SetInt("Birds", 0);
            PlayerPrefs.SetInt("Bird" + 0, 2);
            for (int i = 1; i < 6; i++)
            {
                PlayerPrefs.SetInt("Bird" + i, 0);
            }
        }
    }
    private void HidingPanelDestroy()
    {
        HidingPanel.SetActive(false);
    }
}
