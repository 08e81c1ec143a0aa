/*
 * Drives the menus and the HUD. It mirrors score and coins every frame, routes Escape to whichever
 * panel is open, animates the start, game, game-over, ad and skins panels, and greys heart icons.
 * Pausing freezes Time.timeScale and hides the game panel, while GameContinue only starts the
 * TimeCounter countdown, which later restores the time scale and panels. Delayed deactivations use
 * Invoke so panels stay active until their hide animations finish.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {

    public Text scoreMain;
    public Text coinsMain;
    public Text scoreEnd;
    public Text HighScoreEnd;
    public Text CoinsEnd;
    public Text TimeCounter;

    public Sprite serceSzare;
    public Sprite voiceOFF;
    public Sprite voiceON;

    public GameObject Serce1;
    public GameObject Serce2;
    public GameObject Serce3;
    public GameObject Serce4;
    public GameObject StartPanel;
    public GameObject GameOverEgg;
    public GameObject ScoreManager;

    public static UIManager instance;

    public GameObject GamePanel;
    public GameObject GamePausePanel;
    public GameObject TimeCounterPanel;
    public GameObject Taps;
    public GameObject AdvEgg;
    public GameObject SkinsChanger;

    public GameManager gm;
    public GameObject SecurityPanel;
    public GameObject HidingPanel;
    public GameObject voiceButton;
    public GameObject voiceButton2;

    public int score;
    bool gamePaused;
    bool gameStarted;

    public GameObject VoiceManager;

    // Use this for initialization
    void Awake()
    {
        // Only the first instance is stored; any later instance leaves the field unchanged but
        // still runs.
        if (instance == null)
        {
            instance = this;
        }
        
    }
	void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {

        scoreMain.text = ScoreManager.GetComponent<ScoreManag>().ReturnScore().ToString();
        coinsMain.text = ScoreManager.GetComponent<ScoreManag>().ReturnCoins().ToString();

        // The switch sound plays on every Escape press, then the branches below close the top-most
        // open panel in this priority order.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            playSwitch();
            if (AdvEgg.activeSelf)
            {
                gm.ResetGame();
            }
            else if (SkinsChanger.activeSelf)
            {
                SkinsHide();
            }
            else if (GameOverEgg.activeSelf)
            {
                gm.ResetGame();
            }
            else if (GamePausePanel.activeSelf)
            {
                GameContinue();
            }
            else if (StartPanel.activeSelf)
            {
                Application.Quit();    
            }
            else if(gameStarted && Time.timeScale!=0)
            {
                GamePause();
            }

        }
    }

    public void StartGame()
    {
        gameStarted = true;
        AdvEgg.GetComponent<Animator>().Play("gameOverHide");
        // The 0.22 s delay lets the hide animation play before the ad panel is deactivated; Invoke
        // runs on scaled time.
        Invoke("DestroyADS",0.22f);
        TapsMethod();

        // With 4 lives the panel uses the AD animation variants, and GameOverPanelShow makes the
        // same check to pick the matching hide clip.
        if (gm.ReturnLives() == 4)
        {
            GamePanel.GetComponent<Animator>().Play("gamePanelShowAD");
        }
        else
        {
            GamePanel.GetComponent<Animator>().Play("gamePanelShow");
        }

    }

    public void GameOverPanelShow()
    {
        gameStarted = false;
        TapsOff();
        score = ScoreManager.GetComponent<ScoreManag>().ReturnScore();
        // GetInt returns 0 when no high score has been saved yet.
        int highscore = PlayerPrefs.GetInt("HighScore");
        VoiceManager.GetComponent<VoiceManag>().PlayGameOver();

        GameOverEgg.SetActive(true);

        scoreEnd.text = score.ToString();
        HighScoreEnd.text = highscore.ToString();
        CoinsEnd.text = PlayerPrefs.GetInt("Coins")+" $";

        if (gm.ReturnLives() == 4)
        {
            GamePanel.GetComponent<Animator>().Play("gamePanelHideAD");
        }
        else
        {
            GamePanel.GetComponent<Animator>().Play("gamePanelHide");
        }
        GameOverEgg.GetComponent<Animator>().Play("gameOverShow");
    }

    public void GameOverPanelHide()
    {
        if(GameOverEgg.activeSelf)
        {

            GameOverEgg.GetComponent<Animator>().Play("gameOverHide");
        }
    }

    /// <summary>
    /// k is how many hearts to grey, counting down from Serce4, so k=2 greys Serce3 and Serce4. Any
    /// other value changes nothing, and no call here restores the full-heart sprite.
    /// </summary>
    public void SerceDamage(int k)
    {
       if(k==4)
        {
            Serce1.GetComponent<Image>().sprite = serceSzare;
            Serce2.GetComponent<Image>().sprite = serceSzare;
            Serce3.GetComponent<Image>().sprite = serceSzare;
            Serce4.GetComponent<Image>().sprite = serceSzare;
        }
       else if(k == 3)
        {
            Serce2.GetComponent<Image>().sprite = serceSzare;
            Serce3.GetComponent<Image>().sprite = serceSzare;
            Serce4.GetComponent<Image>().sprite = serceSzare;
        }
        else if (k == 2)
        {
            Serce3.GetComponent<Image>().sprite = serceSzare;
            Serce4.GetComponent<Image>().sprite = serceSzare;
        }
        else if (k == 1)
        {

            Serce4.GetComponent<Image>().sprite = serceSzare;
        }

    }

    public void GamePause()
    {
        // The flag turns repeated pause calls into no-ops and also guards GameContinue.
        if (!gamePaused)
        {
            // The security panel hides during the pause; TimeCounter turns it back on when its
            // countdown ends.
            SecurityPanel.SetActive(false);
            gamePaused = true;
            Time.timeScale = 0;
            GamePausePanel.SetActive(true);
            GamePanel.SetActive(false);
            Taps.SetActive(false);

        }
    }

    public void GameContinue()
    {
        if(gamePaused)
        {
            gamePaused = false;
            GamePausePanel.SetActive(false);
            // Time.timeScale stays 0 here; the 230-frame countdown restores it and shows GamePanel
            // again.
            TimeCounterPanel.SetActive(true);
            TimeCounterPanel.GetComponent<TimeCounter>().StartCounting(230);
        }
    }

    void TapsMethod()
    {
        Taps.SetActive(true);
        // The taps panel shows for 4.4 s, then TapsAnimation plays its hide clip and deactivates
        // it 0.5 s later.
        Invoke("TapsAnimation",4.4f);
    }
    void TapsOff()
    {
        Taps.SetActive(false);
    }
    void TapsAnimation()
    {
        Taps.GetComponent<Animator>().Play("TapPanelHide");
        Invoke("TapsOff", 0.5f);
    }

    public void WatchAd()
    {
        AdvEgg.SetActive(true);
        StartPanel.GetComponent<Animator>().Play("startPanelHide");
        // The ad panel reuses the game-over show animation; StartGame later hides it.
        AdvEgg.GetComponent<Animator>().Play("gameOverShow");
    }



    void DestroyADS()
    {
        AdvEgg.SetActive(false);
    }

    public void SkinsChange()
    {
        SkinsChanger.SetActive(true);
        SkinsChanger.GetComponent<Animator>().Play("gameOverShow");
        StartPanel.GetComponent<Animator>().Play("startPanelHide");
    }
    public void SkinsHide()
    {
        SkinsChanger.GetComponent<Animator>().Play("gameOverHide");
        StartPanel.GetComponent<Animator>().Play("startPanelShow");
        Invoke("DestroySkins", 0.22f);

    }

    void DestroySkins()
    {
        SkinsChanger.SetActive(false);
    }

    public void HideStartPanel()
    {
        StartPanel.SetActive(false);

    }

    /// <summary>
    /// HidingPanel is activated first so its animation can play; true plays the hide clip and false
    /// plays the show clip.
    /// </summary>
    public void SecurityPanelHideShow(bool check)
    {
        HidingPanel.SetActive(true);
        if(check)
        {
         HidingPanel.GetComponent<Animator>().Play("HidingPanelHide");

        }
        else if(!check)
        {
            HidingPanel.GetComponent<Animator>().Play("HidingPanelShow");
        }


    }
    public void playSwitch()
    {
        VoiceManager.GetComponent<VoiceManag>().PlaySwitch();
    }
    /// <summary>
    /// Both voice buttons always get the same sprite.
    /// </summary>
    public void VoiceButtonSkin(bool voiceOn)
    {
        if(!voiceOn)
        {
            voiceButton.GetComponent<Image>().sprite = voiceOFF;
            voiceButton2.GetComponent<Image>().sprite = voiceOFF;


        }
        else if(voiceOn)
        {
            voiceButton.GetComponent<Image>().sprite = voiceON;
            voiceButton2.GetComponent<Image>().sprite = voiceON;

        }
    }
 
}
