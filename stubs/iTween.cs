// Stand-in for the iTween tweening library: the calls the game makes, each a component on the target that tweens
// one value per frame over "time" after "delay", eased, then sends "oncomplete" and destroys itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour {
    public enum EaseType { linear, easeInCubic, easeInOutCubic, easeInQuart }

    string kind; // move, scale, rotate, color or value; null once stopped
    Hashtable args;
    Func<Action<float>> begin; // reads the start values, gives the setter for an eased progress
    Action<float> apply;
    float clock;

    public static Hashtable Hash(params object[] args) {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, true); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Scale(target, args, false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Scale(target, args, true); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Rotate(target, args, "rotation", 1, false); }
    public static void RotateFrom(GameObject target, Hashtable args) { Rotate(target, args, "rotation", 1, true); }
    public static void RotateBy(GameObject target, Hashtable args) { Rotate(target, args, "amount", 2, false); }
    public static void ColorTo(GameObject target, Hashtable args) { Tint(target, args, false); }
    public static void ColorFrom(GameObject target, Hashtable args) { Tint(target, args, true); }
    public static void FadeTo(GameObject target, Hashtable args) { Tint(target, args, false); }
    public static void FadeFrom(GameObject target, Hashtable args) { Tint(target, args, true); }

    public static void ValueTo(GameObject target, Hashtable args) {
        GameObject receiver = Target(args, "onupdatetarget") ?? Target(args, "onstarttarget") ?? target;
        Launch(target, args, "value", () => p => receiver.SendMessage((string)args["onupdate"], args["from"] is Vector2 a
            ? Vector2.Lerp(a, (Vector2)args["to"], p) : (object)Mathf.Lerp(F(args, "from", 0), F(args, "to", 0), p)));
    }

    static void Move(GameObject target, Hashtable args, bool back) {
        Transform t = target.transform;
        bool local = args["islocal"] is true;
        Vec(target, args, "move", "position", 0, back, () => local ? t.localPosition : t.position,
            v => { if (local) t.localPosition = v; else t.position = v; });
    }

    static void Scale(GameObject target, Hashtable args, bool back) {
        Transform t = target.transform;
        Vec(target, args, "scale", "scale", 0, back, () => t.localScale, v => t.localScale = v);
    }

    static void Rotate(GameObject target, Hashtable args, string key, int mode, bool back) {
        Transform t = target.transform;
        bool local = args["islocal"] is true;
        Vec(target, args, "rotate", key, mode, back, () => local ? t.localEulerAngles : t.eulerAngles,
            v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; });
    }

    /** mode 0: to the goal; 1: to the goal by the shortest angles; 2: by the goal in full turns. back: *From. */
    static void Vec(GameObject target, Hashtable args, string kind, string key, int mode, bool back, Func<Vector3> get, Action<Vector3> set) {
        Vector3 orig = get();
        if (back) set(Goal(args, key, orig));
        Launch(target, args, kind, () => {
            Vector3 a = get(), b = back ? orig : mode == 2 ? a + Goal(args, key, Vector3.zero) * 360 : Goal(args, key, a);
            if (mode == 1) b = a + new Vector3(Mathf.DeltaAngle(a.x, b.x), Mathf.DeltaAngle(a.y, b.y), Mathf.DeltaAngle(a.z, b.z));
            return p => set(Vector3.Lerp(a, b, p));
        });
    }

    /** The colour ("color") or alpha ("alpha") of every Graphic on the target and its children. */
    static void Tint(GameObject target, Hashtable args, bool back) {
        List<Graphic> graphics = new List<Graphic>();
        Collect(target.transform, graphics);
        Color[] orig = graphics.ConvertAll(g => g.color).ToArray();
        Func<Color, Color> goal = c => args["color"] is Color color ? color : new Color(c.r, c.g, c.b, F(args, "alpha", c.a));
        if (back) foreach (Graphic g in graphics) g.color = goal(g.color);
        Launch(target, args, "color", () => {
            Color[] a = graphics.ConvertAll(g => g.color).ToArray();
            return p => { for (int i = 0; i < a.Length; i++) graphics[i].color = Color.Lerp(a[i], back ? orig[i] : goal(a[i]), p); };
        });
    }

    static void Collect(Transform t, List<Graphic> graphics) {
        graphics.AddRange(t.GetComponents<Graphic>());
        foreach (Transform child in t) Collect(child, graphics);
    }

    static Vector3 Goal(Hashtable args, string key, Vector3 v) {
        return args[key] is Vector3 goal ? goal : new Vector3(F(args, "x", v.x), F(args, "y", v.y), F(args, "z", v.z));
    }

    static float F(Hashtable args, string key, float fallback) {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    static GameObject Target(Hashtable args, string key) {
        return args[key] is Component c ? c.gameObject : args[key] as GameObject;
    }

    /** Adds the tween to the target, stopping a running one of the same kind (value tweens run side by side). */
    static void Launch(GameObject target, Hashtable args, string kind, Func<Action<float>> begin) {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.kind == kind && kind != "value") { old.kind = null; Destroy(old); }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.begin = begin;
    }

    void Update() {
        if (this.kind == null) return;
        this.clock += this.args["ignoretimescale"] is true ? Time.unscaledDeltaTime : Time.deltaTime;
        float delay = F(this.args, "delay", 0);
        if (this.clock < delay) return;
        if (this.apply == null) this.apply = this.begin();
        float p = Mathf.Clamp01((this.clock - delay) / F(this.args, "time", 1));
        this.apply(this.Ease(p));
        if (p < 1) return;
        this.kind = null;
        Destroy(this);
        if (this.args["oncomplete"] is string method && method != "")
            (Target(this.args, "oncompletetarget") ?? this.gameObject).SendMessage(method);
    }

    float Ease(float p) {
        object e = this.args["easetype"];
        // Only these four curves are known here, and any other name throws in Enum.Parse. With no
        // easetype the curve is linear, whereas iTween's default is easeOutExpo.
        switch (e is string s ? Enum.Parse<EaseType>(s, true) : e is EaseType ease ? ease : EaseType.linear) {
            case EaseType.easeInCubic: return p * p * p;
            case EaseType.easeInQuart: return p * p * p * p;
            case EaseType.easeInOutCubic: return p < .5f ? 4 * p * p * p : 1 - Mathf.Pow(2 - 2 * p, 3) / 2;
            default: return p;
        }
    }
}
