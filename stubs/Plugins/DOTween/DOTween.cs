// Stand-in for DOTween (DG.Tweening): the DOTween entry points that make and kill tweens.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> Running = new List<Tween>();

        internal static T Play<T>(T tween) where T : Tween
        {
            TweenRunner.Ensure();
            Running.Add(tween);
            return tween;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Play(new Tweener<float>(() => getter(), v => setter(v), start => endValue, Mathf.LerpUnclamped, duration));

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Play(new Tweener<Color>(() => getter(), v => setter(v), start => endValue, LerpColor, duration));

        // Tweens only the alpha of a colour.
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
            Play(new Tweener<Color>(() => getter(), v => setter(v), start => new Color(start.r, start.g, start.b, endValue),
                LerpColor, duration));

        // Kills the running tweens whose target is targetOrId (tweens get no id here); returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            var killed = 0;
            foreach (var tween in Running.ToArray())
                if (tween.active && Equals(tween.target, targetOrId)) {
                    tween.Kill(complete);
                    killed++;
                }
            return killed;
        }

        private static Color LerpColor(Color a, Color b, float t) =>
            new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}
