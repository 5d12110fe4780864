// Stand-in for NGUI's tweens (UITweener, TweenAlpha/Scale/Position/Rotation, TweenPlay, UIPlayTween): a factor runs 0..1 over the simulated clock, is applied, then onFinished fires.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
        EaseOutBack,
        PingPong,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool steeperCurves;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public List<EventDelegate> OnEnd = new List<EventDelegate>();

    bool mStarted;
    float mStartTime;
    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;

    public float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Start()
    {
        Update();
    }

    void Update()
    {
        // This stub has no ignoreTimeScale and always uses the scaled Time.time and
        // Time.deltaTime, so a Time.timeScale of zero halts every tween and its delay; NGUI tweens
        // use unscaled time by default.
        float time = Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;

        mFactor += amountPerDelta * Time.deltaTime;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            UITweener prev = current;
            current = this;
            EventDelegate.Execute(onFinished);
            EventDelegate.Execute(OnEnd);
            current = prev;
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
            if (steeperCurves) val *= val;
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
            if (steeperCurves)
            {
                val = 1f - val;
                val = 1f - val * val;
            }
        }
        else if (method == Method.EaseInOut)
        {
            float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
            if (steeperCurves)
            {
                val = val * 2f - 1f;
                float sign = Mathf.Sign(val);
                val = 1f - Mathf.Abs(val);
                val = 1f - val * val;
                val = sign * val * 0.5f + 0.5f;
            }
        }
        else if (method == Method.BounceIn)
        {
            val = BounceLogic(val);
        }
        else if (method == Method.BounceOut)
        {
            val = 1f - BounceLogic(1f - val);
        }
        else if (method == Method.EaseOutBack)
        {
            float t = val - 1f;
            val = 1f + 2.70158f * t * t * t + 1.70158f * t * t;
        }
        else if (method == Method.PingPong)
        {
            val = 1f - Mathf.Abs(2f * val - 1f);
        }
        OnUpdate(val, isFinished);
    }

    static float BounceLogic(float val)
    {
        if (val < 0.363636f) return 7.5685f * val * val;
        if (val < 0.727272f) return 7.5625f * (val -= 0.545454f) * val + 0.75f;
        if (val < 0.909090f) return 7.5625f * (val -= 0.818181f) * val + 0.9375f;
        return 7.5625f * (val -= 0.9545454f) * val + 0.984375f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void AddOnFinished(EventDelegate del, bool oneShot)
    {
        del.oneShot = oneShot;
        EventDelegate.Add(onFinished, del);
    }

    /// <summary>Plays the tween again from its start.</summary>
    public void Begin()
    {
        ResetToBeginning();
        PlayForward();
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    public UIRect cachedRect
    {
        get
        {
            if (mRect == null) mRect = GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>();
            return mRect;
        }
    }

    public float value
    {
        get { return cachedRect != null ? cachedRect.alpha : 1f; }
        set
        {
            if (cachedRect != null) cachedRect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, float delay, Method method)
    {
        TweenPosition comp = Begin(go, duration, pos);
        comp.delay = delay;
        comp.method = method;
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}

public class TweenPlay : MonoBehaviour
{
    public UITweener.Style style = UITweener.Style.Once;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public List<EventDelegate> OnEnd = new List<EventDelegate>();

    UITweener[] mTweens;
    bool mForward;

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    void Play(bool forward)
    {
        mForward = forward;
        mTweens = GetComponentsInChildren<UITweener>();
        foreach (UITweener tw in mTweens) tw.Play(forward);
    }

    public void Pause()
    {
        if (mTweens == null) return;
        foreach (UITweener tw in mTweens) tw.enabled = false;
        mTweens = null;
    }

    void Update()
    {
        if (mTweens == null) return;
        foreach (UITweener tw in mTweens)
            if (tw != null && tw.enabled) return;
        if (style == UITweener.Style.Loop)
        {
            foreach (UITweener tw in mTweens) tw.ResetToBeginning();
            Play(mForward);
        }
        else if (style == UITweener.Style.PingPong) Play(!mForward);
        else
        {
            mTweens = null;
            EventDelegate.Execute(onFinished);
            EventDelegate.Execute(OnEnd);
        }
    }
}

/// <summary>
/// Empty here: NGUI's UIPlayTween plays the tweens of a target when its trigger, such as a click,
/// fires, while this one plays nothing.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
}
