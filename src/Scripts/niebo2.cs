/*
 * Mirrors Niebo1 for the second sky tile, so the two tiles alternate. It moves up at speed, spawns
 * sky1 just beneath itself on a "BackgroundReplacer" trigger, and removes itself at
 * "BackgroundDestroyer".
 */
using UnityEngine;

public class niebo2 : MonoBehaviour {


    public float speed;
    private Rigidbody2D rb;
    public GameObject sky1;
    private Vector2 lastPos;
    private float size;

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody2D>();
        MoveUp();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    void MoveUp()
    {
        rb.velocity = new Vector2(0, speed);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "BackgroundReplacer")
        {
            size = GetComponent<BoxCollider2D>().bounds.size.y;

            lastPos = transform.position;
            // The 0.1 overlap keeps the joins between tiles seamless.
            lastPos.y = lastPos.y - (size - 0.1f);
            Instantiate(sky1, lastPos, Quaternion.identity);
        }
        if(col.gameObject.tag == "BackgroundDestroyer")
        {
            Destroy(gameObject);
        }
    }
}
