// Stand-in for DOTween (DG.Tweening): Tween and Tweener, an animation of one value from its value at the start to
// an end value over a duration of the engine's frames, after a delay, shaped by an ease. Its update and complete
// callbacks run as it goes; a completed or killed tween stops and is dropped.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool paused;
        internal bool started;
        internal float elapsed;
        internal float delayElapsed;

        internal abstract void Begin();

        internal abstract void Apply(float easedPosition);

        // Moves the tween on by dt seconds; false once it is over.
        internal bool Step(float dt)
        {
            if (!active)
                return false;
            if (paused)
                return true;
            if (delayElapsed < delay) {
                delayElapsed += dt;
                if (delayElapsed < delay)
                    return true;
                dt = delayElapsed - delay;
            }
            if (!started) {
                started = true;
                Begin();
            }
            elapsed += dt;
            var done = elapsed >= duration;
            Apply(Evaluate(done ? 1f : elapsed / duration));
            onUpdate?.Invoke();
            if (!active)
                return false;
            if (done) {
                active = false;
                onComplete?.Invoke();
                return false;
            }
            return true;
        }

        internal void Complete()
        {
            if (!active)
                return;
            if (!started) {
                started = true;
                Begin();
            }
            active = false;
            Apply(1f);
            onComplete?.Invoke();
        }

        // Back to the start value, paused.
        internal void Rewind(bool includeDelay)
        {
            if (!active)
                return;
            if (started)
                Apply(0f);
            elapsed = 0f;
            if (includeDelay)
                delayElapsed = 0f;
            paused = true;
        }

        private float Evaluate(float t)
        {
            switch (ease) {
                case Ease.Linear: return t;
                default: return -t * (t - 2f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        // Gives the tween a new end value and runs it again from its start; with snapStartValue its start becomes
        // the current value.
        public abstract Tweener ChangeEndValue(object newEndValue, bool snapStartValue);
    }

    // A tween of a value of type T read and written through a getter and a setter.
    internal sealed class Tweener<T> : Tweener
    {
        private readonly Func<T> mGetter;
        private readonly Action<T> mSetter;
        private Func<T, T> mEnd;
        private readonly Func<T, T, float, T> mLerp;
        private T mStart;
        private T mEndValue;

        public Tweener(Func<T> getter, Action<T> setter, Func<T, T> end, Func<T, T, float, T> lerp, float duration)
        {
            mGetter = getter;
            mSetter = setter;
            mEnd = end;
            mLerp = lerp;
            this.duration = duration;
        }

        internal override void Begin()
        {
            mStart = mGetter();
            mEndValue = mEnd(mStart);
        }

        internal override void Apply(float easedPosition) => mSetter(mLerp(mStart, mEndValue, easedPosition));

        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue)
        {
            if (!active)
                return this;
            var end = (T) newEndValue;
            mEnd = start => end;
            if (started) {
                if (snapStartValue)
                    mStart = mGetter();
                mEndValue = end;
            }
            elapsed = 0f;
            return this;
        }
    }

    // The hidden behaviour that moves every running tween on once a frame.
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static TweenRunner sInstance;

        internal static void Ensure()
        {
            if (sInstance != null)
                return;
            sInstance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
        }

        private void Update()
        {
            var scaled = Time.deltaTime;
            var unscaled = Time.unscaledDeltaTime;
            foreach (var tween in DOTween.Running.ToArray())
                if (!tween.Step(tween.isIndependentUpdate ? unscaled : scaled))
                    DOTween.Running.Remove(tween);
        }

        // The scene ends (EngineLoop.Reset destroys this runner with it): its tweens end too, so none runs on in
        // the next scene against objects that are gone.
        private void OnDestroy()
        {
            foreach (var tween in DOTween.Running)
                tween.active = false;
            DOTween.Running.Clear();
        }
    }
}
