// Stand-in for NGUI: tweens that run their duration on the engine's frame loop, then call onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    float direction = 1f;
    float waited;

    public float tweenFactor { get { return factor; } }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (waited < delay) { waited += delta; return; }
        factor += (duration > 0f ? delta / duration : 1f) * direction;
        if (style == Style.Loop && factor > 1f) factor -= Mathf.Floor(factor);
        else if (style == Style.PingPong && (factor > 1f || factor < 0f)) { factor = Mathf.Clamp01(factor); direction = -direction; }
        // The factor reaches OnUpdate unchanged, because this stub has no animationCurve or easing
        // method. NGUI's UITweener reshapes the factor with these before sampling.
        if (style != Style.Once || factor > 0f && factor < 1f) { OnUpdate(factor); return; }
        factor = Mathf.Clamp01(factor);
        OnUpdate(factor);
        enabled = false;
        current = this;
        EventDelegate.Execute(onFinished);
        current = null;
    }

    protected abstract void OnUpdate(float factor);

    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void Play() { Play(true); }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        waited = 0f;
        factor = direction < 0f ? 1f : 0f;
        OnUpdate(factor);
    }

    public void SetOnFinished(EventDelegate.Callback callback) { EventDelegate.Set(onFinished, callback); }

    /// <summary>The object's tween of type T (added when missing), restarted to run once for <c>duration</c>.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.style = Style.Once;
        tween.duration = duration;
        tween.delay = 0f;
        tween.waited = 0f;
        tween.factor = 0f;
        tween.direction = 1f;
        tween.onFinished.Clear();
        tween.enabled = true;
        return tween;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { UIRect rect = GetComponent<UIRect>(); return rect != null ? rect.alpha : 1f; }
        set { UIRect rect = GetComponent<UIRect>(); if (rect != null) rect.alpha = value; }
    }

    protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.from = tween.value;
        tween.to = alpha;
        if (duration <= 0f) { tween.OnUpdate(1f); tween.enabled = false; }
        return tween;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = from + (to - from) * factor;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    protected override void OnUpdate(float factor)
    {
        Vector3 p = from + (to - from) * factor;
        if (worldSpace) transform.position = p; else transform.localPosition = p;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor) { transform.localScale = from + (to - from) * factor; }
}

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor)
    {
        // With from null, this stub moves nothing, while NGUI's TweenTransform starts from the
        // object's own transform. NGUI also slerps rotation, which this stub leaves alone.
        if (from == null || to == null) return;
        transform.position = from.position + (to.position - from.position) * factor;
        transform.localScale = from.localScale + (to.localScale - from.localScale) * factor;
    }
}

/// <summary>Moves a scroll view's panel to a position (at once: there is no drawing to animate).</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    /// <summary>
    /// The strength argument is ignored here. NGUI's SpringPanel uses it to ease the panel toward
    /// pos over several frames.
    /// </summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        spring.target = pos;
        go.transform.localPosition = pos;
        return spring;
    }
}
