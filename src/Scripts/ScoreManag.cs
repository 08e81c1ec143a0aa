/*
 * Tracks the score and coins collected in one run, and speeds up tree spawning as the score passes
 * growing thresholds. After GameOver, IncrementScore stops counting.
 */
using UnityEngine;

public class ScoreManag : MonoBehaviour {

    public GameObject SpawnTree;
    private int score;
    private int scoreCoins;
    private bool gameOver;
    /// <summary>
    /// This is the score that must be passed before the next speed raise. The gap grows by 12 each
    /// time, so raises happen after scores pass 2, 12, 34, 68 and so on.
    /// </summary>
    private int scoreChecker = 2;
    private int scoreCheckerStep = 10;

	// Use this for initialization
	void Start () {
        gameOver = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void IncrementScore()
    {
        if (!gameOver)
        {
            score++;
            // Only one threshold is crossed per call, so the +99 jump from a peanut raises the
            // speed just once.
            if(scoreChecker < score)
            {
                scoreChecker += scoreCheckerStep;
                scoreCheckerStep+=12;
                if(SpawnTree.GetComponent<SpawnTree>().speed < 1400)
                {
                    SpeedRaise();
                }
            }
        }
    }
    public void IncrementCoins()
    {
        score+=4;
        scoreCoins++;
    }
    public void IncrementPeanut()
    {
        score += 99;
        IncrementScore();
    }
    public int ReturnCoins()
    {
        return scoreCoins;
    }
    public int ReturnScore()
    {
        return score;
    }
    public void GameOver()
    {
        gameOver = true;
    }

    private void SpeedRaise()
    {
        // Speed rises in steps of 60 up to 900, then in steps of 40 up to 1400. For example, 880
        // becomes 920 through the 40 step, since 940 would exceed 900.
        if (SpawnTree.GetComponent<SpawnTree>().speed + 60f <= 900f)
        {
            SpawnTree.GetComponent<SpawnTree>().speed += 60f;
            Debug.Log("TreeSpeedRaise" + SpawnTree.GetComponent<SpawnTree>().speed + "    " + score + "    " + scoreChecker);
        }
        else
        {
            if(SpawnTree.GetComponent<SpawnTree>().speed + 60f > 900f && SpawnTree.GetComponent<SpawnTree>().speed + 40f <= 1400f)
            {
                SpawnTree.GetComponent<SpawnTree>().speed += 40f;
                Debug.Log("TreeSpeedRaise" + SpawnTree.GetComponent<SpawnTree>().speed + "    " + score + "    " + scoreChecker);
            }
            else
            {
                SpawnTree.GetComponent<SpawnTree>().speed = 1400f;
            }
        }
    }
}
