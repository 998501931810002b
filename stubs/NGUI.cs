// Stand-in for NGUI tweens (UITweener, TweenScale, TweenPosition): real tweening over simulated time while enabled.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float duration = 1f;
    float elapsed;

    /// <summary>Each enable restarts the tween from `from`; from/to are read on every step, so they may be set after enabling.</summary>
    void OnEnable() => elapsed = 0;

    void Update()
    {
        elapsed += Time.deltaTime;
        float f = elapsed / Math.Max(duration, 1e-6f);
        if (style == Style.Once && f >= 1f) { Sample(1f); enabled = false; return; }
        if (style == Style.Loop) f -= (float)Math.Floor(f);
        if (style == Style.PingPong) { f %= 2f; if (f > 1f) f = 2f - f; }
        Sample(f);
    }

    protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}
