// Stand-in for DOTween (DG.Tweening): the extension methods that set tweens up (ease, delay, target, callbacks, update
// kind), control them (Kill, IsPlaying) and start tweens of a transform (move, scale, rotate).
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.started)
                t.delay = delay;
            return t;
        }

        // The object DOTween.Kill(target) finds the tween by.
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        // isIndependentUpdate: the tween runs on time unaffected by the time scale.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
                return;
            if (complete)
                t.Complete();
            t.active = false;
            DOTween.Running.Remove(t);
        }

        // Sends the tween back to its start value and pauses it.
        public static void Rewind(this Tween t, bool includeDelay = true) => t?.Rewind(includeDelay);

        public static bool IsPlaying(this Tween t) => t != null && t.active && !t.paused && DOTween.Running.Contains(t);
    }

    public static class ShortcutExtensions
    {
        private static Tweener Target(Transform target, Tweener t)
        {
            t.target = target;
            return DOTween.Play(t);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Target(target, new Tweener<Vector3>(() => target.position, v => target.position = v, s => endValue,
                Vector3.LerpUnclamped, duration));

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Target(target, new Tweener<Vector3>(() => target.localPosition, v => target.localPosition = v,
                s => new Vector3(s.x, endValue, s.z), Vector3.LerpUnclamped, duration));

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Target(target, new Tweener<Vector3>(() => target.localScale, v => target.localScale = v, s => endValue,
                Vector3.LerpUnclamped, duration));

        // Fast: the shortest way to the end rotation.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Target(target, new Tweener<Quaternion>(() => target.rotation, v => target.rotation = v,
                s => Quaternion.Euler(endValue), Quaternion.SlerpUnclamped, duration));

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            Target(target, new Tweener<Quaternion>(() => target.localRotation, v => target.localRotation = v,
                s => endValue, Quaternion.SlerpUnclamped, duration));
    }
}
