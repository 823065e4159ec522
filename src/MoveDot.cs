/*
 * Moves a dot in a straight line and reports its hits to the object named GameController. Hitting
 * a Clock, or entering a SideWall trigger, calls GameController and then destroys the dot.
 */
using UnityEngine;

public class MoveDot : MonoBehaviour {

    public float speed;
    public Vector3 Direction;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Direction is normalized, so only speed sets the pace, in units per second.
        transform.Translate(Direction.normalized * speed * Time.deltaTime);
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Clock"))
        {
            print("Dot collided with clock" + col.gameObject.name);
            GameObject.Find("GameController").GetComponent<GameController>().DotCollidedwithClock(col.gameObject);
            // The clock's collider is turned off so that no later dot collides with it.
            col.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("SideWall"))
        {

            GameObject.Find("GameController").GetComponent<GameController>().CollidedWithSideWall();
            Destroy(this.gameObject);

        }
    }
}
