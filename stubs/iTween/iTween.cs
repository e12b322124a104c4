// Stand-in for the iTween tweening library (third-party script, global namespace).
// Each tween is an iTween component on its target that moves it every Update until its end value, then fires oncomplete.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutQuad, easeOutExpo }
    enum Kind { Move, Rotate, Shake, Punch }

    Kind kind;
    Hashtable args;
    float time = 1, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    Vector3 from, to;
    bool started;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        // An odd trailing argument is dropped silently here, where iTween's Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate);
    public static void PunchRotation(GameObject target, Hashtable args) => Launch(target, args, Kind.Punch);
    public static void ShakePosition(GameObject target, Vector3 amount, float time) => Launch(target, Hash("amount", amount, "time", time), Kind.Shake);

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        // Apart from time, easetype, the target values and the oncomplete keys, nothing is read,
        // so iTween's delay, islocal, speed and looptype have no effect here.
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        // A new tween of the same kind replaces the one running on the target.
        foreach (var old in target.GetComponents<iTween>()) if (old.kind == kind) Destroy(old);
        var t = target.AddComponent<iTween>();
        t.kind = kind; t.args = args; t.time = time;
        if (args["easetype"] is EaseType et) t.ease = et;
    }

    // A punch's amount: the x/y/z values given, missing axes zero.
    Vector3 Axes()
    {
        Vector3 v = Vector3.zero;
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    void Begin()
    {
        switch (kind)
        {
            case Kind.Move:
                from = transform.position;
                // A move here needs a Vector3 under "position"; iTween's MoveTo also takes a
                // Transform there, or separate x, y and z keys.
                to = (Vector3)args["position"];
                break;
            case Kind.Rotate:
                from = transform.eulerAngles;
                to = (Vector3)args["rotation"];
                break;
            case Kind.Shake: from = transform.position; to = (Vector3)args["amount"]; break;
            case Kind.Punch: from = transform.localEulerAngles; to = Axes(); break;
        }
    }

    float Ease(float p) => p >= 1 ? 1 : ease switch
    {
        EaseType.easeInOutQuad => p < 0.5f ? 2 * p * p : 1 - (2 - 2 * p) * (2 - 2 * p) / 2,
        _ => 1 - Mathf.Pow(2, -10 * p),
    };

    // Shortest way round for an angle, as iTween's clerp.
    static float Clerp(float a, float b, float t) { float d = Mathf.Repeat(b - a + 180, 360) - 180; return a + d * t; }

    static float Punch(float p) => p <= 0 || p >= 1 ? 0 : Mathf.Pow(2, -10 * p) * Mathf.Sin(p * 2 * Mathf.PI / 0.3f);

    void Apply(float p)
    {
        float e = Ease(p);
        switch (kind)
        {
            case Kind.Move: transform.position = Vector3.LerpUnclamped(from, to, e); break;
            case Kind.Rotate: transform.eulerAngles = new Vector3(Clerp(from.x, to.x, e), Clerp(from.y, to.y, e), Clerp(from.z, to.z, e)); break;
            case Kind.Shake:
                Vector3 r = to * (1 - p);
                transform.position = p >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-r.x, r.x), UnityEngine.Random.Range(-r.y, r.y), UnityEngine.Random.Range(-r.z, r.z));
                break;
            case Kind.Punch: transform.localEulerAngles = from + to * Punch(p); break;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (!started) { Begin(); started = true; }
        float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        Apply(p);
        if (p < 1) return;
        Destroy(this);
        if (args["oncomplete"] is string method) SendTo(args["oncompletetarget"] as GameObject ?? gameObject, method, args["oncompleteparams"]);
    }

    // As iTween's SendMessage(…, DontRequireReceiver): every component of the target that has the method gets the call.
    static void SendTo(GameObject target, string method, object param)
    {
        foreach (var c in target.GetComponents<MonoBehaviour>())
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { param });
        }
    }
}
