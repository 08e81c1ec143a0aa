/*
 * Controls the player bird during a run. After StartGame, a tap on the security panel makes the
 * bird jump toward the opposite side under heavy gravity. A side stopper trigger then zeroes
 * gravity, and forceUp sets the bird drifting upward with the trees again. Trigger contacts drive
 * the rest of play: branches cost a life through GameManager and update the damage visuals, coins,
 * score markers and peanuts feed ScoreManag, and the ButtonON triggers re-enable tapping. When
 * hits reach the life count, DamagedBird disables the controls and Update keeps gravity on so the
 * bird falls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ptakBehaviour : MonoBehaviour {

     
    Rigidbody2D rb;
    public float ForceUp;
    public float ForceSide;
    public GameObject Pause;
    public GameObject SpawnTree;
    public GameObject TopStopper;
    public GameObject LeftButton, RightButton;
    public GameObject guz;
    public GameObject podbiteOko;
    public GameObject Oko, LeftStopper, RightStopper;
    public GameObject Particle;
    public GameManager gm;
    public GameObject ScoreManager;
    public GameObject UIManager;
    public GameObject SecurityPanel;
    public GameObject Explosion;
    public int CzyKobieta;
    public GameObject VoiceManager;
   


    /// <summary>
    /// Set true by each jump and cleared by StartGame or a ButtonON trigger, so one tap produces
    /// one jump.
    /// </summary>
    bool clicked = true;
    private Quaternion startRotation;
    /// <summary>
    /// side records the last jump direction: it is true after FlyLeft, so the next tap calls
    /// FlyRight.
    /// </summary>
    private bool started, side, gameOver;
    private bool GalazCollision;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
        // A tap counts only when the event system's selected object is SecurityPanel, so taps on
        // other UI elements do not flip the bird.
        if (started && Input.GetMouseButtonDown(0) && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == SecurityPanel)
        {
            SwitchDirection();
        }
        if(gameOver)
        {
            rb.gravityScale = 3;
        }

    }
    public void StartGame()
    {
        rb = GetComponent<Rigidbody2D>();
        // Uses the same speed times fixedDeltaTime scaling as SpawnTree, so the bird starts moving
        // at the trees' velocity.
        rb.velocity = new Vector2(0, SpawnTree.GetComponent<SpawnTree>().speed * Time.fixedDeltaTime);
        startRotation = gameObject.transform.rotation;

        // SwitchDirection cancels the blinking, and forceUp schedules it again while fewer than
        // two hits have been taken.
        InvokeRepeating("CloseEye", 2f, 3f);

        forceUp();
        clicked = false;
        started = true;
       
    }
    public void SwitchStarted()
    {
        if(started == true) { started = false; }
        else if(started == false) { started = true; }
    }

    void SwitchDirection()
    {
        CancelInvoke("CloseEye");
        gameObject.GetComponent<Animator>().Play("WingsUp");
        VoiceManager.GetComponent<VoiceManag>().PlayWing();
        Debug.Log(GalazCollision);
        if (!side && !clicked)
        {
            FlyLeft();
            clicked = true;
        }
        else if (side && !clicked)
        {
            FlyRight();
            clicked = true;
        }
        
    }

    public void FlyLeft()
    { 
        // No jump happens once the hits have reached the life count.
        if(gm.ReturnGameOver() < gm.ReturnLives())
        {
            side = true;
            gameObject.transform.rotation = startRotation;
            TopStopper.SetActive(false);
            // Clearing the velocity and applying high gravity turns each jump into a short arc
            // shaped by the two forces, ending at the opposite stopper.
            rb.gravityScale = 41f;
            rb.velocity = Vector2.zero;
            rb.AddForce(new Vector2(-ForceSide, ForceUp));
        }
        
    }
    public void FlyRight()
    {
        if (gm.ReturnGameOver() < gm.ReturnLives())
        {
            side = false;
            // Rotates relative to the current rotation, while FlyLeft restores startRotation, so
            // the bird's facing alternates between the two.
            transform.localRotation *= Quaternion.Euler(0, 180, 40);
            TopStopper.SetActive(false);
            rb.gravityScale = 41f;
            rb.velocity = Vector2.zero;
            rb.AddForce(new Vector2(ForceSide, ForceUp));
        }
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        switch (col.gameObject.tag)
        {
            // Landing on either side stopper halts the jump and hands the motion back to forceUp.
            case "LeftStopper":
                rb.velocity = Vector2.zero;
                rb.gravityScale = 0f;
                forceUp();
                break;
            case "RightStopper":
                rb.velocity = Vector2.zero;
                rb.gravityScale = 0f;
                forceUp();
                break;
            // forceUp enables the top stopper and each jump disables it; reaching it stops the
            // bird with gravity off.
            case "TopStopper":
                rb.velocity = Vector2.zero; rb.gravityScale = 0f;
                break;
            // Clearing clicked only while lives remain keeps taps disabled after the run ends.
            case "ButtonONLeft":
                if (gm.ReturnGameOver() < gm.ReturnLives())
                {
                    clicked = false;
                }
                break;
            case "ButtonONRight":
                if (gm.ReturnGameOver() < gm.ReturnLives())
                {
                    clicked = false;
                }
                break;
            case "Galaz":
                GalazCollision = true;
                if (CzyKobieta == 0)
                {
                    gameObject.GetComponent<Animator>().Play("damagedBird");
                }
                else
                {
                    gameObject.GetComponent<Animator>().Play("damagedBirdKobieta");
                }
                // Only a return value of 1 or 2 from ulamanaGalaz costs a life.
                int k = col.GetComponentInParent<Tree1>().ulamanaGalaz();
                if (k == 1 && gm.ReturnGameOver() < gm.ReturnLives())
                {
                    // IncreaseGameOver must run before DamagedBird, because DamagedBird reads the
                    // new hit count.
                    gm.IncreaseGameOver();
                    DamagedBird();
                }
                else if (k == 2 && gm.ReturnGameOver() < gm.ReturnLives())
                {
                    gm.IncreaseGameOver();
                    DamagedBird();
                }
                if(started)
                {
                    VoiceManager.GetComponent<VoiceManag>().PlayBranch();
                }
                break;
            case "Moneta":
                // Coins are ignored while started is false, which is the case before StartGame and
                // after the final hit.
                if (started)
                {
                    VoiceManager.GetComponent<VoiceManag>().PlayCoin();
                    ScoreManager.GetComponent<ScoreManag>().IncrementScore();
                    ScoreManager.GetComponent<ScoreManag>().IncrementCoins();
                    col.GetComponentInParent<Tree1>().UsunMonete();
                }
                break;
            // Unlike coins, score markers count even when started is false. Each marker is
            // deactivated so it scores only once.
            case "ScoreAdd":
                ScoreManager.GetComponent<ScoreManag>().IncrementScore();
                col.gameObject.SetActive(false);
                break;
            // A peanut adds 99 points plus 1 through IncrementScore. It also triggers the
            // explosion, which hides itself 0.7 s later through DestroyExplosion.
            case "Peanut":
                VoiceManager.GetComponent<VoiceManag>().PlayPeanut();
                col.gameObject.SetActive(false);
                ScoreManager.GetComponent<ScoreManag>().IncrementPeanut();
                Explosion.SetActive(true);
                Explosion.GetComponent<ExplosionScript>().DestroyExplosion();
                break;
        }
    }
    void forceUp()
    {
        
        // Moving at 0.9 of the tree velocity makes the bird drift up slightly slower than the
        // trees.
        rb.velocity = new Vector2(0, SpawnTree.GetComponent<SpawnTree>().speed * 0.9f *  Time.fixedDeltaTime);
        TopStopper.SetActive(true);
        if(gm.ReturnGameOver() < 2)
        {
            InvokeRepeating("CloseEye", 1f, 3f);
        }
        
    }

    void CloseEye()
    {
        if(CzyKobieta == 0)
        {
            gameObject.GetComponent<Animator>().Play("EyeCloseKobieta");
        } else if (CzyKobieta == 1)
        {
            gameObject.GetComponent<Animator>().Play("EyeClose");
        }
        
    }
    void DamagedBird()
    {
        Instantiate(Particle, transform.position, Quaternion.identity);
        // With 3 lives, hits 1 and 2 send 2 and 3 to SerceDamage. With 4 lives, hits 1 to 3 send 1
        // to 3. In both cases the hit equal to lives sends 4 and ends the run.
        if(gm.ReturnGameOver() == 1)
        {
            guz.SetActive(true);
            if(gm.ReturnLives() == 3)
            {
                UIManager.GetComponent<UIManager>().SerceDamage(2);
            }
            else if(gm.ReturnLives() == 4)
            {
                UIManager.GetComponent<UIManager>().SerceDamage(1);
            }
        }
        else if(gm.ReturnGameOver() == 2)
        {
            CancelInvoke("CloseEye");
            Oko.SetActive(false);
            podbiteOko.SetActive(true);
            if(gm.ReturnLives() == 3)
            {
                UIManager.GetComponent<UIManager>().SerceDamage(3);
            }
            else if (gm.ReturnLives() == 4)
            {
                UIManager.GetComponent<UIManager>().SerceDamage(2);
            }
        }
        else if(gm.ReturnGameOver() == 3 && gm.ReturnLives() == 4)
        {
            UIManager.GetComponent<UIManager>().SerceDamage(3);
            Oko.SetActive(false);
        }
        else if (gm.ReturnGameOver() == gm.ReturnLives())
        {
            guz.SetActive(true);
            UIManager.GetComponent<UIManager>().SerceDamage(4);
            podbiteOko.SetActive(true);
            Oko.SetActive(false);
            // Turning the bird upside down and disabling the buttons and stoppers lets it fall
            // under the gravity that Update applies once gameOver is set.
            transform.localRotation *= Quaternion.Euler(180, 0, 0);
            LeftButton.SetActive(false);
            RightButton.SetActive(false);
            LeftStopper.SetActive(false);
            RightStopper.SetActive(false);
            rb.velocity = new Vector2(0, 0);
            gameOver = true;
            started = false;
        }
    }

    /// <summary>
    /// Clears the flag set on entering a branch, so it reflects whether the bird is still inside a
    /// branch trigger.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Galaz")
        {
            GalazCollision = false;
        }
    }
}
