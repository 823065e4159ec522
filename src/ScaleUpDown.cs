/*
 * Starts an iTween scale animation on its own object, chosen by the flags. It runs once in Start
 * and again each time the object is enabled.
 */
using UnityEngine;

public class ScaleUpDown : MonoBehaviour {

    public float xScale;
    public float yScale;
    public float time;
    public bool ScaleToFlag;
    public bool ScaleByFlag;
    public bool ScaleToOnceFlag;

    // Use this for initialization
    void Start () {
        // ScaleByFlag takes priority over ScaleToOnceFlag. ScaleBy multiplies the current scale by
        // xScale and yScale, and pingPong runs the animation forward and back without end.
        if (ScaleByFlag)
        {
            iTween.ScaleBy(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        }
        else if (ScaleToOnceFlag)
        {
            // Runs a single linear ScaleTo to the absolute scale over time seconds, with no loop.
            iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear));
        }
        else
        {
            // When neither flag is set, the object ping-pongs between its current scale and the
            // target scale.
            iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        }
    }
	 void OnEnable () {
        if (ScaleByFlag)
        {
            iTween.ScaleBy(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        }
        else if (ScaleToOnceFlag)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear));
        }
        else
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        }
    }
}
