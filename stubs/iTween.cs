// Replacement for iTween, the third-party tween script: a small working version written from the
// game's own calls. Each tween is a component on the object it animates, runs on scaled time in its
// Update and removes itself at the end. Keys are read without regard to case; unknown keys are ignored.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring }

    string kind, onComplete;
    GameObject onCompleteTarget;
    Func<Action<float>> begin;
    Action<float> apply;
    float delay, time, elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args["islocal"] is bool b && b;
        Transform t = target.transform;
        Launch(target, args, "move", () =>
        {
            Vector3 from = local ? t.localPosition : t.position;
            Vector3 to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
            return f =>
            {
                Vector3 v = from + (to - from) * f;
                if (local) t.localPosition = v; else t.position = v;
            };
        });
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Launch(target, args, "rotate", () =>
        {
            Vector3 from = t.eulerAngles;
            Vector3 to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
            return f => t.eulerAngles = new Vector3(Mathf.LerpAngle(from.x, to.x, f), Mathf.LerpAngle(from.y, to.y, f), Mathf.LerpAngle(from.z, to.z, f));
        });
    }

    /// <summary>Sets the given scale at once and tweens back to the scale the object had.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Launch(target, args, "scale", () =>
        {
            Vector3 to = t.localScale, from = (Vector3)args["scale"];
            t.localScale = from;
            return f => t.localScale = from + (to - from) * f;
        }, true);
    }

    /// <summary>Sends onupdate each frame with the current value, the last time with exactly "to".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "value", () =>
        {
            float from = Number(args, "from", 0), to = Number(args, "to", 0);
            string onUpdate = args["onupdate"] as string;
            return f =>
            {
                if (onUpdate != null) target.SendMessage(onUpdate, f >= 1 ? to : from + (to - from) * f);
            };
        });
    }

    public static void AudioTo(GameObject target, Hashtable args)
    {
        AudioSource source = args["audiosource"] as AudioSource ?? target.GetComponent<AudioSource>();
        Launch(target, args, "audio", () =>
        {
            float from = source.volume, to = Number(args, "volume", from);
            return f => source.volume = from + (to - from) * f;
        });
    }

    static void Launch(GameObject target, Hashtable args, string kind, Func<Action<float>> begin, bool beginNow = false)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.begin = begin;
        tween.time = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        tween.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        if (beginNow) tween.Begin();
    }

    /// <summary>A tween that begins ends the one of the same kind already running on the object.</summary>
    void Begin()
    {
        foreach (var other in GetComponents<iTween>().Where(o => o != this && o.kind == kind && o.apply != null && kind != "value"))
        {
            other.apply(1);
            Destroy(other);
        }
        apply = begin();
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (apply == null) Begin();
        float f = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
        apply(ease == EaseType.spring && f < 1 ? 1 - (1 - f) * (1 - f) * (float)Math.Cos(3 * Math.PI * f) : f);
        if (f < 1) return;
        Destroy(this);
        if (onComplete != null && onCompleteTarget) onCompleteTarget.SendMessage(onComplete);
    }
}
