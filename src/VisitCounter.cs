/*
 * Configures a clock. Start sets the child animator's speed and sizes the collider and child art
 * by the chosen Clocksize, and reduceClockSpeed later halves the animation speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisitCounter : MonoBehaviour
{

    public int visitCounter;
    
    public Clocksize size;
    private Animator anim;
    public float FullSpeed;

    public float clockSpeed = 1;

    // Use this for initialization
    void Start()
    {
        FullSpeed = clockSpeed;
        // The first child must carry an Animator that reads a SpeedMultiplier float.
        anim = transform.GetChild(0).gameObject.GetComponent<Animator>();
        anim.SetFloat("SpeedMultiplier", clockSpeed);
        if (size == Clocksize.large)
        {
            // Larger sizes get larger colliders and a larger art scale. For example, large uses a
            // 110 by 110 collider with the art scaled to 0.7.
            this.GetComponent<BoxCollider2D>().size = new Vector2(110, 110);
            transform.GetChild(0).gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        }
        else if (size == Clocksize.medium)
        {
            this.GetComponent<BoxCollider2D>().size = new Vector2(80, 80);
            transform.GetChild(0).gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        }
        else if (size == Clocksize.small)
        {
            this.GetComponent<BoxCollider2D>().size = new Vector2(40, 40);
            transform.GetChild(0).gameObject.transform.localScale = new Vector3(0.28f, 0.28f, 1);

        }

        else if (size == Clocksize.extrasmall)
        {
            this.GetComponent<BoxCollider2D>().size = new Vector2(30, 30);
            transform.GetChild(0).gameObject.transform.localScale = new Vector3(0.18f, 0.18f, 1);

        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    

    public void reduceClockSpeed()
    {
        
        // Halving FullSpeed rather than clockSpeed keeps repeated calls from compounding. With
        // FullSpeed 1, every call sets 0.5.
        clockSpeed = FullSpeed / 2;
        anim.SetFloat("SpeedMultiplier", clockSpeed);
    }
}

public enum Clocksize{
    large,
    medium,
    small,
    extrasmall
}
