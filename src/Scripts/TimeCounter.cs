/*
 * Runs a frame-based resume countdown: StartCounting loads a frame count, and Update shows roughly
 * the seconds left. When the count runs out, Update unfreezes time, restores the game and security
 * panels, and disables its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour {

    public Text TimeCount;
    public GameObject GamePanel;
    public GameObject PtakManager;
    public GameObject SecurityPanel;

    int timer = 0;
    bool counting;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if(counting)
        {
            timer = timer - 1;

            if(timer>1)
            {
                // Integer division happens before the +1, so 230 frames shows 4 and 59 frames
                // shows 1.
                TimeCount.text =(Mathf.RoundToInt(timer / 60) + 1).ToString();
            }
            else
            {
                counting = false;
                Time.timeScale = 1;
                GamePanel.SetActive(true);
                timer = 230;
                gameObject.SetActive(false);
                SecurityPanel.SetActive(true);
            }
        }
    }

    public void StartCounting(int t)
    {
        timer = t;
        counting = true;

    }
}
