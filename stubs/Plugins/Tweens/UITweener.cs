// Stand-in for NGUI's UITweener: the base of NGUI's tweens. While enabled, a tween moves its factor from 0 to 1
// (or back, when played in reverse) over `duration` seconds of the engine's frames, after `delay`, applies the
// value for the factor to its object, and at the end (style Once) disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public static UITweener current;

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mStarted;
    private float mDelayLeft;
    private float mFactor;
    private float mDirection = 1f;
    private readonly List<EventDelegate> mTemp = new List<EventDelegate>();

    private void Start()
    {
        Update();
    }

    private void Update()
    {
        var dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted) {
            mStarted = true;
            mDelayLeft = delay;
            dt = 0f;
        }
        if (mDelayLeft > 0f) {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f)
                return;
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += duration > 0f ? mDirection * dt / duration : mDirection;
        if (style == Style.Loop) {
            if (mFactor > 1f || mFactor < 0f)
                mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong) {
            if (mFactor > 1f) {
                mFactor = 1f - (mFactor - 1f);
                mDirection = -mDirection;
            }
            else if (mFactor < 0f) {
                mFactor = -mFactor;
                mDirection = -mDirection;
            }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f)) {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor, true);
            enabled = false;
            Finish();
        }
        else {
            OnUpdate(mFactor, false);
        }
    }

    private void Finish()
    {
        if (current != null)
            return;
        current = this;
        try {
            // Delegates added while the list runs wait for the next end.
            mTemp.Clear();
            mTemp.AddRange(onFinished);
            onFinished.Clear();
            EventDelegate.Execute(mTemp);
            foreach (var del in mTemp)
                if (!onFinished.Contains(del))
                    onFinished.Add(del);
            mTemp.Clear();
        }
        finally {
            current = null;
        }
    }

    public void SetOnFinished(EventDelegate.Callback del) => EventDelegate.Set(onFinished, del);

    public void SetOnFinished(EventDelegate del)
    {
        onFinished.Clear();
        onFinished.Add(del);
    }

    public void AddOnFinished(EventDelegate.Callback del) => EventDelegate.Add(onFinished, del);

    public void PlayForward() => Play(true);

    public void PlayReverse() => Play(false);

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    // Back to the start of the current direction: the value for that end is applied and the delay counts again.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    public void Sample(float factor, bool isFinished) => OnUpdate(Mathf.Clamp01(factor), isFinished);

    protected abstract void OnUpdate(float factor, bool isFinished);

    // The first component of type T on this object, without adding one.
    internal T Find<T>() where T : class
    {
        var found = GetComponents<T>();
        return found.Length > 0 ? found[0] : null;
    }
}
