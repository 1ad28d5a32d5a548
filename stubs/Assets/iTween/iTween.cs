// Stand-in for the iTween asset (not in this repo): real tweens over the engine stand-in, one component per tween, every ease run as linear, called members only.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBounce, easeInBounce, easeInOutBounce }
    public enum LoopType { none, pingPong }

    enum Kind { Move, Rotate, Scale, Shake }

    Kind kind;
    Hashtable args;
    bool local, pingPong, started, done;
    float delay, duration, elapsed;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd count drops the last argument here, whereas iTween logs an error and returns
        // null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

    // Shakes by up to amount degrees per axis, fading out over time, then puts the rotation back.
    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.Shake, Hash("amount", amount, "time", time));
    }

    public static void Pause(GameObject target) { SetRunning(target, false); }

    public static void Resume(GameObject target) { SetRunning(target, true); }

    static void SetRunning(GameObject target, bool running)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = running;
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable given)
    {
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry entry in given)
        {
            args[entry.Key is string key ? key.ToLowerInvariant() : entry.Key] = entry.Value;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.local = args.Contains("islocal") && System.Convert.ToBoolean(args["islocal"]);
        // Only a LoopType value starts a ping-pong here; iTween also accepts the loop type as a
        // string, which this stub treats as no loop.
        tween.pingPong = args["looptype"] is LoopType loop && loop == LoopType.pingPong;
        tween.delay = Number(args, "delay", 0);
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    Vector3 Current
    {
        get
        {
            switch (kind)
            {
                case Kind.Move: return local ? transform.localPosition : transform.position;
                case Kind.Scale: return transform.localScale;
                default: return local ? transform.localEulerAngles : transform.eulerAngles;
            }
        }
        set
        {
            switch (kind)
            {
                case Kind.Move:
                    if (local) transform.localPosition = value; else transform.position = value;
                    break;
                case Kind.Scale:
                    transform.localScale = value;
                    break;
                default:
                    if (local) transform.localEulerAngles = value; else transform.eulerAngles = value;
                    break;
            }
        }
    }

    // Start and end are taken when the delay is over; a tween of the same kind already running here gives way.
    void Begin()
    {
        started = true;
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other != this && other.started && !other.done && other.kind == kind)
            {
                other.done = true;
                Destroy(other);
            }
        }
        from = Current;
        if (kind == Kind.Shake)
        {
            to = (Vector3)args["amount"];
            duration = Number(args, "time", 1);
            return;
        }
        to = from;
        object position = kind == Kind.Move ? args["position"] : null;
        if (position is Transform point) to = local ? point.localPosition : point.position;
        else if (position is Vector3 vector) to = vector;
        to = new Vector3(Number(args, "x", to.x), Number(args, "y", to.y), Number(args, "z", to.z));
        float speed = Number(args, "speed", 0);
        duration = speed > 0 ? Vector3.Distance(from, to) / speed : Number(args, "time", 1);
    }

    void Update()
    {
        if (done) return;
        if (!started)
        {
            delay -= Time.deltaTime;
            if (delay > 0) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
        if (kind != Kind.Shake)
        {
            // Rotations lerp the raw Euler angles, so going from 350 to 10 degrees turns 340
            // degrees down, where iTween takes the shorter 20-degree way.
            Current = Vector3.Lerp(from, to, t);
        }
        else if (t < 1)
        {
            Vector3 jitter = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            Current = from + Vector3.Scale(to, jitter) * (1 - t);
        }
        else
        {
            Current = from;
        }
        if (t < 1) return;
        if (pingPong && kind != Kind.Shake)
        {
            Vector3 end = to;
            to = from;
            from = end;
            elapsed = 0;
            return;
        }
        done = true;
        Destroy(this);
        if (args["oncomplete"] is string message)
        {
            object target = args["oncompletetarget"];
            GameObject receiver = target == null ? gameObject : target as GameObject;
            if (!receiver) return;
            if (args.Contains("oncompleteparams")) receiver.SendMessage(message, args["oncompleteparams"]);
            else receiver.SendMessage(message);
        }
    }
}
