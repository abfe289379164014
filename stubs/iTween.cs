// A small working replacement for the iTween tweening library (global namespace), written from its
// callers here: MoveTo, ScaleTo, ShakePosition and Stop, run on game time by a component on the
// tweened object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInSine, easeInOutSine }

    enum Kind { Move, Scale, Shake }

    Kind kind;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, target.transform.position, (Vector3)args["position"]);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale, target.transform.localScale, (Vector3)args["scale"]);
    public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, args, Kind.Shake, target.transform.position, (Vector3)args["amount"]);

    public static void Stop(GameObject target)
    {
        foreach (Component tween in target.GetComponents(typeof(iTween))) { ((iTween)tween).enabled = false; Destroy(tween); }
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, Vector3 from, Vector3 to)
    {
        iTween tween = (iTween)target.AddComponent(typeof(iTween));
        tween.kind = kind;
        tween.from = from;
        tween.to = to;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        // Defaults to linear easing, unlike iTween, whose default ease is easeOutExpo.
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        float eased = ease == EaseType.easeInSine ? 1 - MathF.Cos(t * MathF.PI / 2)
            : ease == EaseType.easeInOutSine ? (1 - MathF.Cos(t * MathF.PI)) / 2 : t;
        if (kind == Kind.Move) transform.position = Vector3.Lerp(from, to, eased);
        if (kind == Kind.Scale) transform.localScale = Vector3.Lerp(from, to, eased);
        // Shakes at the full amount right up to the end, unlike iTween's ShakePosition, whose
        // shake diminishes over time.
        if (kind == Kind.Shake)
            transform.position = t < 1 ? from + Vector3.Scale(to, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) : from;
        if (t < 1) return;
        enabled = false;
        Destroy(this);
        if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
    }
}
