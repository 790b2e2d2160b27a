// Stand-in for the LeanTween plugin: tweens of position, scale, rotation and alpha, run on game time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only four ease curves exist here, while LeanTween itself offers many more.
/// </summary>
public enum LeanTweenType { notUsed, linear, easeSpring, easeInBack, easeOutBack }

public class LTDescr
{
    public int id { get; internal set; }
    internal GameObject owner;
    internal Func<Vector3> get;
    internal Func<Vector3, Vector3> aim;
    internal Action<Vector3> set;
    internal float time, delay, passed;
    internal bool started, pingPong;
    internal LeanTweenType ease = LeanTweenType.linear;
    Vector3 from, to;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }

    internal bool Step(float dt)
    {
        if (owner == null) return false;
        if (!started)
        {
            if (delay > 0) { delay -= dt; if (delay > 0) return true; dt = -delay; }
            started = true;
            from = get();
            to = aim(from);
        }
        passed += dt;
        if (time <= 0) { set(to); return false; }
        float r = passed / time;
        if (pingPong)
        {
            int leg = (int)r;
            r -= leg;
            if ((leg & 1) == 1) r = 1 - r;
        }
        else if (r >= 1) { set(to); return false; }
        set(from + (to - from) * Ease(r));
        return true;
    }

    float Ease(float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeInBack: return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case LeanTweenType.easeSpring:
                return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            default: return t;
        }
    }
}

public class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int lastId;

    static LTDescr Push(GameObject owner, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> aim)
    {
        var d = new LTDescr { id = ++lastId, owner = owner, time = time, get = get, set = set, aim = aim };
        tweens.Add(d);
        return d;
    }
    static LTDescr To(GameObject owner, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        return Push(owner, time, get, set, f => to);
    }
    static LTDescr ToX(GameObject owner, float time, Func<float> get, Action<float> set, float to)
    {
        return Push(owner, time, () => new Vector3(get(), 0, 0), v => set(v.x), f => new Vector3(to, 0, 0));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return To(gameObject, time, () => t.position, v => t.position = v, to);
    }
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        return To(rectTrans.gameObject, time, () => rectTrans.anchoredPosition3D, v => rectTrans.anchoredPosition3D = v, to);
    }
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return ToX(gameObject, time, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, to);
    }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return ToX(gameObject, time, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, to);
    }
    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return ToX(gameObject, time, () => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, to);
    }
    public static LTDescr moveY(RectTransform rectTrans, float to, float time)
    {
        return ToX(rectTrans.gameObject, time, () => rectTrans.anchoredPosition3D.y,
            y => { var p = rectTrans.anchoredPosition3D; p.y = y; rectTrans.anchoredPosition3D = p; }, to);
    }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return To(gameObject, time, () => t.localScale, v => t.localScale = v, to);
    }
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () => new Vector3(t.localEulerAngles.z, 0, 0),
            v => { var e = t.localEulerAngles; e.z = v.x; t.localEulerAngles = e; }, f => new Vector3(closestRot(f.x, to), 0, 0));
    }
    /// <summary>
    /// The turn is added to the local Euler angles, so for an axis not along x, y or z the result
    /// differs from LeanTween, which turns the object about that axis.
    /// </summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () => t.localEulerAngles, v => t.localEulerAngles = v, f => f + axis.normalized * add);
    }
    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        return Alpha<Graphic>(rectTrans.gameObject, to, time);
    }
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return Alpha<Component>(gameObject, to, time);
    }
    public static LTDescr alphaText(RectTransform rectTrans, float to, float time)
    {
        return Alpha<Text>(rectTrans.gameObject, to, time);
    }

    /// <summary>Fades the colour of every T (a Graphic or SpriteRenderer) on the object and its children; the start is the object's own.</summary>
    static LTDescr Alpha<T>(GameObject go, float to, float time) where T : Component
    {
        return ToX(go, time, () =>
        {
            foreach (var c in go.GetComponents<T>()) { float a; if (GetAlpha(c, out a)) return a; }
            return 1f;
        }, a => SetAlpha<T>(go.transform, a), to);
    }
    static bool GetAlpha(Component c, out float a)
    {
        if (c is Graphic g) { a = g.color.a; return true; }
        if (c is SpriteRenderer s) { a = s.color.a; return true; }
        a = 1f;
        return false;
    }
    static void SetAlpha<T>(Transform t, float a) where T : Component
    {
        foreach (var c in t.gameObject.GetComponents<T>())
        {
            if (c is Graphic g) { var col = g.color; col.a = a; g.color = col; }
            else if (c is SpriteRenderer s) { var col = s.color; col.a = a; s.color = col; }
        }
        for (int i = 0; i < t.childCount; i++) SetAlpha<T>(t.GetChild(i), a);
    }

    public static float closestRot(float from, float to)
    {
        float minusWhole = to - 360, plusWhole = to + 360;
        float toDiff = Mathf.Abs(to - from), minusDiff = Mathf.Abs(minusWhole - from), plusDiff = Mathf.Abs(plusWhole - from);
        if (toDiff < minusDiff && toDiff < plusDiff) return to;
        return minusDiff < plusDiff ? minusWhole : plusWhole;
    }

    /// <summary>Stops the tween where it is; resume is not offered, so the tween is dropped.</summary>
    public static void pause(int uniqueId) { tweens.RemoveAll(d => d.id == uniqueId); }
    /// <summary>Stops the tween where it is and drops it.</summary>
    public static void cancel(int uniqueId) { tweens.RemoveAll(d => d.id == uniqueId); }

    /// <summary>
    /// Tweens move only when this is called with a time step, whereas LeanTween steps its tweens
    /// every frame from its own component; a tween that throws is logged and dropped here rather
    /// than left running.
    /// </summary>
    internal static void Update(float dt)
    {
        foreach (var d in tweens.ToArray())
        {
            bool alive;
            try { alive = d.Step(dt); }
            catch (Exception e) { Debug.LogException(e); alive = false; }
            if (!alive) tweens.Remove(d);
        }
    }

    internal static void Clear() { tweens.Clear(); lastId = 0; }
}
