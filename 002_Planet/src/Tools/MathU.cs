// The game's own maths helpers, which its code calls as UnityEngine.MathU: the Mathf functions plus a few geometric
// and random helpers (gaussian noise, random angles, circle and sphere intersections). Written in the namespace the
// callers name.
using System;

namespace UnityEngine
{
    public static class MathU
    {
        public const float Deg2Rad = Mathf.Deg2Rad;

        private static readonly System.Random s_Random = new System.Random();

        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int value) => Math.Abs(value);
        public static float Sqrt(float f) => (float) Math.Sqrt(f);
        public static float Pow(float f, float p) => (float) Math.Pow(f, p);
        public static float Log(float f, float p) => (float) Math.Log(f, p);
        public static float Sin(float f) => (float) Math.Sin(f);
        public static float Cos(float f) => (float) Math.Cos(f);
        public static float Atan(float f) => (float) Math.Atan(f);
        public static float Sign(float f) => Mathf.Sign(f);
        public static float Floor(float f) => (float) Math.Floor(f);
        public static float Ceil(float f) => (float) Math.Ceiling(f);
        public static int FloorToInt(float f) => (int) Math.Floor(f);
        public static int CeilToInt(this float f) => (int) Math.Ceiling(f);
        public static int RoundToInt(this float f) => Mathf.RoundToInt(f);

        // Each component rounded to the nearest whole number.
        public static Vector3 RoundToInt(Vector3 v) =>
            new Vector3(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z));
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Max(params float[] values) => Mathf.Max(values);
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Clamp(float value, float min, float max) => Mathf.Clamp(value, min, max);
        public static int Clamp(int value, int min, int max) => Mathf.Clamp(value, min, max);

        // Each component clamped to [min, max].
        public static Vector3 Clamp(Vector3 value, float min, float max) =>
            new Vector3(Mathf.Clamp(value.x, min, max), Mathf.Clamp(value.y, min, max), Mathf.Clamp(value.z, min, max));
        public static float Lerp(float a, float b, float t) => Mathf.Lerp(a, b, t);
        public static float Clamp01(float value) => Mathf.Clamp01(value);
        public static int Clamp01(this int value) => value < 0 ? 0 : value > 1 ? 1 : value;
        public static float Repeat(float t, float length) => Mathf.Repeat(t, length);
        public static float DeltaAngle(float current, float target) => Mathf.DeltaAngle(current, target);
        public static bool Approximately(float a, float b) => Mathf.Approximately(a, b);

        public static bool Approximately(this float a, float b, float epsilon) => Math.Abs(a - b) <= epsilon;

        // The smaller of value and max.
        public static int ClampMax(int value, int max) => value > max ? max : value;

        // Floor for values in int range, without the call through Math.Floor.
        public static int FastFloor(float f)
        {
            var i = (int) f;
            return f < i ? i - 1 : i;
        }

        // An angle in degrees in [0, 360).
        public static float RandomAngle()
        {
            lock (s_Random)
                return (float) (s_Random.NextDouble() * 360.0);
        }

        // A normally distributed value with mean 0 and standard deviation 1 (Box-Muller).
        public static float RandomGaussian()
        {
            double u1, u2;
            lock (s_Random) {
                u1 = 1.0 - s_Random.NextDouble();
                u2 = s_Random.NextDouble();
            }
            return (float) (Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2.0 * Math.PI * u2));
        }

        // Turns point about pivot by the Euler angles.
        public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles) =>
            Quaternion.Euler(angles) * (point - pivot) + pivot;

        // Whether the sphere at center with the radius touches the box.
        public static bool Intersects(Vector3 center, float radius, Bounds bounds) =>
            bounds.SqrDistance(center) <= radius * radius;

        // The crossing points of two circles in the horizontal (x, z) plane, at the first centre's height; returns
        // how many there are (0, 1 or 2). Points not found are left at the first centre.
        public static int CircleToCircleIntersection(Vector3 c0, float r0, Vector3 c1, float r1, out Vector3 p1,
            out Vector3 p2)
        {
            p1 = c0;
            p2 = c0;
            var dx = c1.x - c0.x;
            var dz = c1.z - c0.z;
            var d = (float) Math.Sqrt(dx * dx + dz * dz);
            if (d > r0 + r1 || d < Math.Abs(r0 - r1) || d == 0f)
                return 0;
            var a = (r0 * r0 - r1 * r1 + d * d) / (2f * d);
            var h = (float) Math.Sqrt(Math.Max(0f, r0 * r0 - a * a));
            var mx = c0.x + a * dx / d;
            var mz = c0.z + a * dz / d;
            p1 = new Vector3(mx + h * dz / d, c0.y, mz - h * dx / d);
            p2 = new Vector3(mx - h * dz / d, c0.y, mz + h * dx / d);
            return h == 0f ? 1 : 2;
        }
    }
}
