/*
 * Runs a one-off burst effect. A "Galaz"-tagged collider entering this trigger plays the branch
 * sound and calls ulamanaGalaz on its parent Tree1. DestroyExplosion plays the "HundredPoints"
 * animation and deactivates this object 0.7 seconds later.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour {

	public GameObject Hundred;
    public GameObject VoiceManager;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Galaz")
        {
            VoiceManager.GetComponent<VoiceManag>().PlayBranch();
            collision.GetComponentInParent<Tree1>().ulamanaGalaz();
        }
    }
    public void DestroyExplosion()
    {
        Hundred.GetComponent<Animator>().Play("HundredPoints");
        Invoke("ExplosionOFF", 0.7f);
    }

    private void ExplosionOFF()
    {
        gameObject.SetActive(false);
    }
}
