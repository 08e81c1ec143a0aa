using UnityEngine;

public class treeStart : MonoBehaviour {

   public GameObject SpawnTree;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "BackgroundDestroyer")
        {
            Destroy(gameObject);
        }

    }

    public void StartGame()
    {
        // Speed is scaled by the physics step. The velocity is set once here, so the body keeps it
        // until something changes it.
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, SpawnTree.GetComponent<SpawnTree>().speed * Time.fixedDeltaTime);
    }
}
