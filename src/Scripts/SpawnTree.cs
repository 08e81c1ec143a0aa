/*
 * Builds the endless column of tree segments. StartGame spawns the first segment. Each time a
 * "Tree"-tagged segment enters this trigger, a new one is placed directly below it with the same
 * upward velocity. The segment that triggered is then given a random sprite and a branch through
 * Tree1.DodajGalaz, and every sixth segment gets a coin.
 */
using UnityEngine;

public class SpawnTree : MonoBehaviour {

    private GameObject treeClone;
    public GameObject Tree;
    public Sprite Tree1, Tree2, Tree3, Tree4, Tree5;
    /// <summary>
    /// Multiplied by fixedDeltaTime to give velocity; for example, 600 at 0.02 gives 12 units per
    /// second. ScoreManag raises this value during play.
    /// </summary>
    public float speed;
    private float size;
    private Vector2 position;
    private int lastRandom;
    private int lastGalaz;
    private int moneta;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
       
	}
    public void StartGame()
    {
        treeClone = Instantiate(Tree);
        MoveUp();

    }
    void MoveUp()
    {
        treeClone.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed * Time.fixedDeltaTime);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Tree")
        {
            position = col.transform.position;
            size = col.GetComponent<BoxCollider2D>().bounds.size.y;
            // Placing the new segment one collider height lower keeps the segments touching end to
            // end.
            position.y = position.y - size;

            treeClone = Instantiate(Tree, position, Quaternion.identity);
            MoveUp();
            ChangeAnimation(col.gameObject);
            DodajGalaz(col.gameObject);
            moneta++;
            if (moneta == 6)
            {
                col.GetComponent<Tree1>().DodajMonete();
                moneta = 0;
            } 
        }
    }
    void ChangeAnimation(GameObject obiekt)
    {
        // The integer Range excludes its upper bound, so k runs from 0 to 8 and the k > 7 branch
        // only ever sees 8.
        int k = Random.Range(0, 9);

        // The two single-value sprites each need the previous roll to differ. For example, k = 1
        // right after another 1 fails every test and gets Tree2 from the final else.
        if(k < 1 && lastRandom >= 1)
        {
            obiekt.GetComponent<SpriteRenderer>().sprite = Tree2;
            lastRandom = k;
        }
        else if(k > 0 && k< 2 && lastRandom!=1)
        {
            obiekt.GetComponent<SpriteRenderer>().sprite = Tree1;
            lastRandom = k;
        }
        else if(k > 1 && k < 5)
        {
            obiekt.GetComponent<SpriteRenderer>().sprite = Tree3;
            lastRandom = k;
        }
        else if(k>4 && k< 8)
        {
            obiekt.GetComponent<SpriteRenderer>().sprite = Tree4;
            lastRandom = k;
        }
        else if(k > 7 && k < 10)
        {
            obiekt.GetComponent<SpriteRenderer>().sprite = Tree5;
            lastRandom = k;
        }
        else
        {
            obiekt.GetComponent<SpriteRenderer>().sprite = Tree2;
            lastRandom = k;
        }

    }
    void DodajGalaz(GameObject obiekt)
    {
        int k = Random.Range(1, 9);
        // Tree1 returns the value that is passed back for the next segment, so lastGalaz carries
        // state between consecutive segments. k runs from 1 to 8.
        lastGalaz = obiekt.GetComponent<Tree1>().DodajGalaz(k, lastGalaz);
    }
}
