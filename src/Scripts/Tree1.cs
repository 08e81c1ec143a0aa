/*
 * Controls one tree segment. DodajGalaz turns on a branch variant chosen from a caller's random
 * value, and ulamanaGalaz swaps the live branch for its broken version. Coins are shown through
 * the Animator and the peanut by activation, and the tree destroys itself on touching a
 * TreeDestroyer-tagged collider.
 */
using UnityEngine;

public class Tree1 : MonoBehaviour {

    public GameObject galazLewa;
    public GameObject galazPrawa;
    public GameObject uszkGalazLewa;
    public GameObject uszkGalazPrawa;
    public GameObject zlamanaGalazLewa;
    public GameObject zlamanaGalazPrawa;
    public GameObject monetaLewa;
    public GameObject monetaPrawa;
    public GameObject Peanut;

    // Use this for initialization
    void Start ()
    {
        DodajPeanut();

    }
	
	// Update is called once per frame
	void Update () {


    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "TreeDestroyer")
        {
            Destroy(gameObject);
        }

    }
    /// <summary>
    /// Returns the value the caller should pass back as lastRandom on the next call. A 1 gives no
    /// branch, 2 or 3 a damaged left or right branch, 4 to 6 a left branch, 7 to 9 a right branch,
    /// and anything else a left branch with 0 returned. A 1 right after a 1 falls to that last
    /// case, so two bare trees never follow each other.
    /// </summary>
    public int DodajGalaz(int random,int lastRandom)
    {
        // Integer Range excludes its upper bound, so k is 1 to 4 and a coin is tried one time in
        // four.
        int k = Random.Range(1, 5);

        if(random==1 && lastRandom!=1)
        {
            lastRandom = random;
        }
        else if(random==2)
        {
            uszkGalazLewa.SetActive(true);
            lastRandom = random;
        }
        else if(random==3)
        {
            uszkGalazPrawa.SetActive(true);
            lastRandom = random;
        }
        else if (random > 3 && random < 7)
        {
            galazLewa.SetActive(true);
            lastRandom = random;
        }
        else if(random>6 && random < 10)
        {
            galazPrawa.SetActive(true);
            lastRandom = random;
        }
        else
        {
            galazLewa.SetActive(true);
            lastRandom = 0;
        }

        if (k < 2)
            DodajMonete();

        return lastRandom;
    }

    /// <summary>
    /// The left branch is checked before the right. The method returns 1 for a normal branch, 2 for
    /// a damaged one, and 0 if no branch is active.
    /// </summary>
    public int ulamanaGalaz()
    {
        if (galazLewa.activeSelf)
        {
            galazLewa.SetActive(false);
            zlamanaGalazLewa.SetActive(true);
            return 1;
        }
        else if (galazPrawa.activeSelf)
        {
            galazPrawa.SetActive(false);
            zlamanaGalazPrawa.SetActive(true);
            return 1;
        }
        else if (uszkGalazLewa.activeSelf)
        {
            uszkGalazLewa.SetActive(false);
            zlamanaGalazLewa.SetActive(true);
            return 2;
        }
        else if (uszkGalazPrawa.activeSelf)
        {
            uszkGalazPrawa.SetActive(false);
            zlamanaGalazPrawa.SetActive(true);
            return 2;
        }
        return 0;
    }

    public void UsunMonete()
    {
        if (monetaPrawa.activeSelf)
        {
            GetComponent<Animator>().Play("coinDestroy");

        }
        if (monetaLewa.activeSelf)
        {
            GetComponent<Animator>().Play("coinLeftDestroy");
        }

    }

    public void DodajMonete()
    {

        // The coin goes on the side opposite the branch, so a tree with no branch gets no coin.
        if(uszkGalazLewa.activeSelf||galazLewa.activeSelf)
        {
            GetComponent<Animator>().Play("coinRightTrue");
        }
        else if(uszkGalazPrawa.activeSelf || galazPrawa.activeSelf)
        {
            GetComponent<Animator>().Play("coinLeftTrue");
        }



    }

    public void DodajPeanut()
    {
        // k is 1 to 99, so the peanut shows about once in 99 trees, and only if no coin object is
        // active at that moment.
        int k = Random.Range(1, 100);
        if(k==1 && !monetaPrawa.activeSelf && !monetaLewa.activeSelf)
        {
            Peanut.SetActive(true);
        }
    }
   
}
