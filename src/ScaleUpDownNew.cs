/*
 * Starts an iTween scale animation from OnEnable, chosen by the flags. With callFuncOnEnd set, it
 * can message another object when a one-shot scale ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleUpDownNew : MonoBehaviour {

    public float xScale;
    public float yScale;
    public float time;
    public bool ScaleToFlag;
    public bool ScaleByFlag;
    public bool ScaleToOnceFlag;
    public bool ScaleByOnceFlag;
    


    public bool callFuncOnEnd;
    public string targetFunction;
    public GameObject targetObject;

    // Use this for initialization
    void Start () {
		
	}
    void OnEnable () {
        // The branches are tried in order, and if none matches, no tween starts. For example,
        // ScaleByFlag and callFuncOnEnd both true with the other flags false starts nothing.
        if (ScaleByFlag && callFuncOnEnd == false)
        {
            iTween.ScaleBy(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        }
        else if (ScaleToOnceFlag && callFuncOnEnd == false)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear));
        }

        else if (ScaleToOnceFlag && callFuncOnEnd == true)
        {
            // iTween calls CallTargetFunctionST on this object when the scale finishes, and that
            // method forwards targetFunction by name to targetObject.
            iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionST"));
        }
        else if (ScaleToFlag)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        }
    }
    void CallTargetFunctionST()
    {
        targetObject.SendMessage(targetFunction);
    }
}
