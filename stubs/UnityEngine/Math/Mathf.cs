// Stand-in for the Unity engine: Mathf, float maths helpers.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float) Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static readonly float Epsilon = float.Epsilon;
        private const float Infinity = float.PositiveInfinity;

        public static float Sin(float f) => (float) Math.Sin(f);
        public static float Cos(float f) => (float) Math.Cos(f);
        public static float Tan(float f) => (float) Math.Tan(f);
        public static float Atan2(float y, float x) => (float) Math.Atan2(y, x);
        public static float Sqrt(float f) => (float) Math.Sqrt(f);
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int value) => Math.Abs(value);

        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;

        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;

        public static float Max(params float[] values)
        {
            if (values.Length == 0)
                return 0f;
            var m = values[0];
            for (var i = 1; i < values.Length; i++)
                if (values[i] > m)
                    m = values[i];
            return m;
        }

        public static float Sign(float f) => f >= 0f ? 1f : -1f;

        public static float Floor(float f) => (float) Math.Floor(f);
        public static float Round(float f) => (float) Math.Round(f, MidpointRounding.ToEven);
        public static int FloorToInt(float f) => (int) Math.Floor(f);
        public static int CeilToInt(float f) => (int) Math.Ceiling(f);
        public static int RoundToInt(float f) => (int) Math.Round(f, MidpointRounding.ToEven);

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
                value = min;
            else if (value > max)
                value = max;
            return value;
        }

        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
                value = min;
            else if (value > max)
                value = max;
            return value;
        }

        public static float Clamp01(float value)
        {
            if (value < 0f)
                return 0f;
            return value > 1f ? 1f : value;
        }

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;

        private static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime,
            float maxSpeed, float deltaTime)
        {
            smoothTime = Max(0.0001f, smoothTime);
            var omega = 2f / smoothTime;
            var x = omega * deltaTime;
            var exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            var change = current - target;
            var originalTo = target;
            var maxChange = maxSpeed * smoothTime;
            change = Clamp(change, -maxChange, maxChange);
            target = current - change;
            var temp = (currentVelocity + omega * change) * deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * exp;
            var output = target + (change + temp) * exp;
            if (originalTo - current > 0f == output > originalTo) {
                output = originalTo;
                currentVelocity = (output - originalTo) / deltaTime;
            }
            return output;
        }

        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime,
            float maxSpeed)
        {
            target = current + DeltaAngle(current, target);
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
        }

        public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);

        public static float DeltaAngle(float current, float target)
        {
            var delta = Repeat(target - current, 360f);
            if (delta > 180f)
                delta -= 360f;
            return delta;
        }

        public static bool Approximately(float a, float b) =>
            Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), Epsilon * 8f);

        public static float PerlinNoise(float x, float y) => Perlin.Noise(x, y);

        // Classic gradient noise on the unit lattice, mapped to [0, 1].
        private static class Perlin
        {
            private static readonly int[] P = BuildPermutation();

            private static int[] BuildPermutation()
            {
                var rng = new System.Random(1337);
                var perm = new int[256];
                for (var i = 0; i < 256; i++)
                    perm[i] = i;
                for (var i = 255; i > 0; i--) {
                    var j = rng.Next(i + 1);
                    var tmp = perm[i];
                    perm[i] = perm[j];
                    perm[j] = tmp;
                }
                var p = new int[512];
                for (var i = 0; i < 512; i++)
                    p[i] = perm[i & 255];
                return p;
            }

            private static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);

            private static float Grad(int hash, float x, float y)
            {
                var h = hash & 7;
                var u = h < 4 ? x : y;
                var v = h < 4 ? y : x;
                return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? 2f * v : -2f * v);
            }

            public static float Noise(float x, float y)
            {
                var xi = (int) Math.Floor(x) & 255;
                var yi = (int) Math.Floor(y) & 255;
                x -= (float) Math.Floor(x);
                y -= (float) Math.Floor(y);
                var u = Fade(x);
                var v = Fade(y);
                var a = P[xi] + yi;
                var b = P[xi + 1] + yi;
                var n = LerpUnclamped(
                    LerpUnclamped(Grad(P[a], x, y), Grad(P[b], x - 1f, y), u),
                    LerpUnclamped(Grad(P[a + 1], x, y - 1f), Grad(P[b + 1], x - 1f, y - 1f), u), v);
                // Clamped to [0, 1] here, while Unity's noise may stray a little outside it; the
                // table also differs, so values differ from Unity's.
                return Clamp01(n * 0.25f + 0.5f);
            }
        }
    }
}
