// Stand-in for the iTween plugin: MoveTo, ScaleTo and RotateTo add a tween component that moves its object frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // In the plugin's order, so values set in the inspector keep their meaning; the curves after linear are left out.
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear
    }

    public enum LoopType { none, loop, pingPong }

    string type;
    Hashtable args;
    float time = 1, delay, elapsed;
    bool isLocal, running;
    EaseType easeType = EaseType.easeOutExpo;
    LoopType loopType = LoopType.none;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "rotate", args);
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
        }
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = true;
        }
    }

    /// <summary>
    /// Only time, delay, isLocal, easetype and looptype are read here, and easetype must be an
    /// EaseType, unlike iTween, which also takes it as a string and acts on keys such as speed and
    /// oncomplete.
    /// </summary>
    static void Launch(GameObject target, string type, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.args = args;
        if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        if (args.Contains("isLocal")) tween.isLocal = (bool)args["isLocal"];
        if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
        if (args.Contains("looptype")) tween.loopType = (LoopType)args["looptype"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!running)
        {
            Begin();
        }
        float t = time > 0 ? (elapsed - delay) / time : 1;
        if (loopType == LoopType.none || time <= 0)
        {
            if (t >= 1)
            {
                Apply(1);
                Destroy(this);
                return;
            }
        }
        else if (loopType == LoopType.loop)
        {
            t %= 1;
        }
        else
        {
            t %= 2;
            if (t > 1) t = 2 - t;
        }
        Apply(t);
    }

    // As in iTween, the start values are read when the delay is over, and a running tween of the same kind gives way.
    void Begin()
    {
        running = true;
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other != this && other.type == type && other.running)
            {
                other.enabled = false;
                Destroy(other);
            }
        }
        from = Current();
        to = from;
        string key = type == "move" ? "position" : type == "scale" ? "scale" : "rotation";
        // The target must be a Vector3 in this stub; iTween also takes a Transform here.
        if (args.Contains(key)) to = (Vector3)args[key];
        if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
        if (type == "rotate")
        {
            // Each angle turns the short way round.
            to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
        }
    }

    Vector3 Current()
    {
        if (type == "scale") return transform.localScale;
        if (type == "move") return isLocal ? transform.localPosition : transform.position;
        return isLocal ? transform.localEulerAngles : transform.eulerAngles;
    }

    void Apply(float t)
    {
        Vector3 value = from + (to - from) * Ease(t);
        if (type == "scale") transform.localScale = value;
        else if (type == "move" && isLocal) transform.localPosition = value;
        else if (type == "move") transform.position = value;
        else if (isLocal) transform.localEulerAngles = value;
        else transform.eulerAngles = value;
    }

    static float Turn(float from, float to)
    {
        return ((to - from) % 360 + 540) % 360 - 180;
    }

    float Ease(float t)
    {
        if (easeType == EaseType.linear) return t;
        int curve = (int)easeType / 3, form = (int)easeType % 3;
        if (form == 0) return EaseIn(curve, t);
        if (form == 1) return 1 - EaseIn(curve, 1 - t);
        return t < 0.5f ? EaseIn(curve, 2 * t) / 2 : 1 - EaseIn(curve, 2 - 2 * t) / 2;
    }

    // The in-curves of quad, cubic, quart, quint, sine, expo and circ; out and in-out are made from them.
    static float EaseIn(int curve, float t)
    {
        if (curve < 4) return MathF.Pow(t, curve + 2);
        if (curve == 4) return 1 - MathF.Cos(t * MathF.PI / 2);
        if (curve == 5) return t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
        return 1 - MathF.Sqrt(1 - t * t);
    }
}
