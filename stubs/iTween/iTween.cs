// Stand-in for iTween (the tweening add-on): ScaleTo and ScaleBy, linear over "time", one-shot or looping, with oncomplete.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, loop, pingPong }

    Vector3 from, to;
    float duration, elapsed;
    LoopType loopType;
    bool backwards;
    string oncomplete;
    GameObject oncompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    static void Launch(GameObject target, Hashtable args, bool by)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args)
        {
            a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        }
        // The new tween replaces the earlier ones on the target.
        foreach (iTween old in target.components.OfType<iTween>())
        {
            old.enabled = false;
        }
        iTween tween = target.AddComponent<iTween>();
        Vector3 s = target.transform.localScale;
        tween.from = s;
        // Only x, y, z, time, looptype, oncomplete and oncompletetarget are read, so keys such as
        // delay and easetype have no effect, unlike iTween, where they delay the tween and shape
        // its curve.
        tween.to = by ? new Vector3(s.x * Get(a, "x", 1f), s.y * Get(a, "y", 1f), s.z * Get(a, "z", 1f))
                      : new Vector3(Get(a, "x", s.x), Get(a, "y", s.y), Get(a, "z", s.z));
        tween.duration = Get(a, "time", 1f);
        tween.loopType = a["looptype"] is LoopType ? (LoopType)a["looptype"] : LoopType.none;
        tween.oncomplete = a["oncomplete"] as string;
        tween.oncompleteTarget = a["oncompletetarget"] as GameObject ?? target;
    }

    static float Get(Hashtable a, string key, float fallback)
    {
        return a.ContainsKey(key) ? Convert.ToSingle(a[key]) : fallback;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
        transform.localScale = backwards ? Vector3.Lerp(to, from, p) : Vector3.Lerp(from, to, p);
        if (p < 1f)
        {
            return;
        }
        if (loopType == LoopType.none)
        {
            enabled = false;
            if (oncomplete != null)
            {
                oncompleteTarget.SendMessage(oncomplete);
            }
            return;
        }
        elapsed = duration > 0f ? elapsed - duration : 0f;
        backwards = loopType == LoopType.pingPong && !backwards;
    }
}
