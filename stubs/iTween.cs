// Replacement for the iTween tweening library, written from the game's calls (not iTween's code).
// Each tween is an iTween component on its object: after "delay", over "time", it takes position,
// scale, rotation or a value to its end, calls "onupdate" with the value on each step, then
// "oncomplete" at the end, and removes itself. pingPong goes back and forth until removed.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuint, easeOutBounce, spring }
    public enum LoopType { none, pingPong }

    string kind;
    Hashtable args;
    float delay, time, elapsed;
    bool running, stopped, ints;
    Vector3 from, to;

    public static Hashtable Hash(params object[] pairs)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }
    public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, "shake"); }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>()) tween.Remove();
    }

    static void Launch(GameObject target, Hashtable args, string kind)
    {
        // A shake asked for while one runs on the object is dropped, so the scale ends where it started.
        if (kind == "shake" && System.Array.Exists(target.GetComponents<iTween>(), t => t.kind == "shake" && !t.stopped)) return;
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = Number(args, "delay", 0f);
        tween.time = Number(args, "time", 1f);
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    void Remove()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped) return;
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1f : Mathf.Min(elapsed / time, 1f);
        Apply(t >= 1f ? to : Vector3.Lerp(from, to, Ease(t)), t);
        if (t < 1f) return;
        if (args["looptype"] is LoopType loop && loop == LoopType.pingPong)
        {
            var end = to; to = from; from = end; elapsed = 0;
            return;
        }
        Remove();
        var target = args["oncompletetarget"] as GameObject ?? gameObject;
        if (args["oncomplete"] is string method) target.SendMessage(method, args["oncompleteparams"]);
    }

    // A tween starting on an object replaces the running one of the same kind; value tweens run side by side.
    void Begin()
    {
        running = true;
        foreach (var other in GetComponents<iTween>()) if (other != this && other.kind == kind && kind != "value" && other.running) other.Remove();
        bool local = args["islocal"] is bool b && b;
        switch (kind)
        {
            case "move": from = local ? transform.localPosition : transform.position; break;
            case "scale": case "shake": from = transform.localScale; break;
            case "rotate": from = transform.eulerAngles; break;
            default:
                ints = args["from"] is int && args["to"] is int;
                from = new Vector3(Number(args, "from", 0f), 0, 0);
                to = new Vector3(Number(args, "to", 0f), 0, 0);
                return;
        }
        to = kind == "shake" ? Vector3.zero : args["position"] is Vector3 p ? p : args["scale"] is Vector3 s ? s : from;
        to = new Vector3(Number(args, "x", to.x), Number(args, "y", to.y), Number(args, "z", to.z));
    }

    void Apply(Vector3 value, float t)
    {
        switch (kind)
        {
            case "move":
                if (args["islocal"] is bool b && b) transform.localPosition = value;
                else transform.position = value;
                break;
            case "scale": transform.localScale = value; break;
            case "rotate": transform.eulerAngles = value; break;
            case "shake":
                // Shakes by the given amount, less and less, and ends where it started.
                var shake = t >= 1f ? Vector3.zero : new Vector3(to.x * Random.Range(-1f, 1f), to.y * Random.Range(-1f, 1f), to.z * Random.Range(-1f, 1f)) * (1f - t);
                transform.localScale = from + shake;
                break;
            default:
                var target = args["onupdatetarget"] as GameObject ?? gameObject;
                if (args["onupdate"] is string method) target.SendMessage(method, ints ? (object)Mathf.RoundToInt(value.x) : value.x);
                break;
        }
    }

    float Ease(float t)
    {
        switch (args["easetype"] is EaseType e ? e : EaseType.linear)
        {
            case EaseType.easeOutQuint: t -= 1; return t * t * t * t * t + 1;
            case EaseType.spring: return (Mathf.Sin(t * 3.14159f * (0.2f + 2.5f * t * t * t)) * (float)System.Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
                if (t < 2.5 / 2.75) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + .984375f;
            default: return t;
        }
    }
}
