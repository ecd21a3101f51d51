// Stand-in for iTween, the outside tweening library: MoveTo, RotateTo, FadeTo, ShakePosition and
// ShakeRotation change the object over their time after their delay, in the frame loop, then send
// oncomplete (with oncompleteparams) to oncompletetarget, by default the tweened object. Easing is
// linear. The same call repeated while one runs is ignored; a different one of the same kind
// replaces it.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutBounce }

    string kind;
    Hashtable args;
    float elapsed, delay, duration;
    bool begun;
    Vector3 from;
    float fromAlpha;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakeposition", args); }
    /// <summary>
    /// ShakeRotation has no effect in this stub: Apply has no case for it, so it only waits out its
    /// time and sends oncomplete, while iTween shakes the rotation.
    /// </summary>
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerotation", args); }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        var running = target.GetComponents<iTween>().FirstOrDefault(t => t.kind == kind && !t.IsDestroyed);
        if (running != null)
        {
            if (Same(running.args, args)) return;
            running.IsDestroyed = true;
            target.components.Remove(running);
        }
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = Number(args, "delay", 0);
        tween.duration = Number(args, "time", 1);
    }

    static bool Same(Hashtable a, Hashtable b)
    {
        return a.Count == b.Count && a.Keys.Cast<object>().All(k => b.ContainsKey(k) && Equals(a[k], b[k]));
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    bool Local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }
    Vector3 Position { get { return Local ? transform.localPosition : transform.position; } set { if (Local) transform.localPosition = value; else transform.position = value; } }

    void Update()
    {
        if (IsDestroyed) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            from = kind == "move" ? Position : kind == "rotate" ? transform.localEulerAngles : transform.localPosition;
            var g = GetComponentInChildren<Graphic>();
            var s = GetComponent<SpriteRenderer>();
            fromAlpha = s != null ? s.color.a : g != null ? g.color.a : 1;
        }
        float k = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
        Apply(k);
        if (k < 1) return;
        IsDestroyed = true;
        gameObject.components.Remove(this);
        if (args.ContainsKey("oncomplete"))
        {
            var target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            target.SendMessage((string)args["oncomplete"], args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null);
        }
    }

    void Apply(float k)
    {
        switch (kind)
        {
            case "move":
                // Only the x, y and z keys count; the position argument that iTween's MoveTo also
                // accepts is ignored here, leaving the axes unchanged.
                Position = new Vector3(Lerp(from.x, "x", k), Lerp(from.y, "y", k), Lerp(from.z, "z", k));
                break;
            case "rotate":
                transform.localEulerAngles = new Vector3(Lerp(from.x, "x", k), Lerp(from.y, "y", k), Lerp(from.z, "z", k));
                break;
            case "fade":
                float a = fromAlpha + (Number(args, "alpha", 0) - fromAlpha) * k;
                foreach (var s in GetComponentsInChildren<SpriteRenderer>()) s.color = new Color(s.color.r, s.color.g, s.color.b, a);
                foreach (var g in GetComponentsInChildren<Graphic>()) g.color = new Color(g.color.r, g.color.g, g.color.b, a);
                break;
            case "shakeposition":
                float amount = k < 1 ? 1 - k : 0;
                transform.localPosition = from + new Vector3(Number(args, "x", 0) * amount * UnityEngine.Random.Range(-1f, 1f), Number(args, "y", 0) * amount * UnityEngine.Random.Range(-1f, 1f));
                break;
        }
    }

    float Lerp(float start, string key, float k)
    {
        return args.ContainsKey(key) ? start + (Convert.ToSingle(args[key]) - start) * k : start;
    }
}
