/*
 * Reports which bird object is in play. ReturnBird checks the six birds in a fixed order and
 * returns the first active one, falling back to Tom when none is active.
 */
using UnityEngine;

public class PtakManag : MonoBehaviour {

    public GameObject Laura, Tom, Zoe, Pinguin, Johnny, Jack;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public GameObject ReturnBird()
    {
        if(Laura.activeSelf == true) { return Laura; }
        else if (Tom.activeSelf == true) { return Tom; }
        else if (Zoe.activeSelf == true) { return Zoe; }
        else if (Pinguin.activeSelf == true) { return Pinguin; }
        else if (Johnny.activeSelf == true) { return Johnny; }
        else if (Jack.activeSelf == true) { return Jack; }
        else return Tom;
    }
}
