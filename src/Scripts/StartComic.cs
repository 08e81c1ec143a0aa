/*
 * Plays the intro comic. Start plays the bird sound only when "Voice" is 1, shows the comic and
 * button, and pushes the comic upward after 1.5 s. Reaching a "BackgroundReplacer" trigger stops
 * the comic and schedules Wylacz 5 s later. Wylacz hides both the comic and the button, then loads
 * "Scene1" 1 s after that.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartComic : MonoBehaviour {

    public Button przycisk;
    public AudioClip ptaki;
    

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.HasKey("Voice") && PlayerPrefs.GetInt("Voice")==1)
        {
            AudioSource.PlayClipAtPoint(ptaki, new Vector3(0,0,0));
        }
        gameObject.GetComponent<Animator>().Play("ComicShow");
        przycisk.GetComponent<Animator>().Play("ButtonShow");
        Invoke("StartMove", 1.5f);
    }
    public void Wylacz()
    {
        gameObject.GetComponent<Animator>().Play("ComicHide");
        przycisk.GetComponent<Animator>().Play("ButtonHide");
        Invoke("LadujScene", 1f);
    }
    void StartMove()
    {
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
    }
    void LadujScene()
    {
        SceneManager.LoadScene("Scene1");
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "BackgroundReplacer")
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            Invoke("Wylacz", 5f);
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
