// Stand-in for the Unity engine: Random, the engine's shared random number source.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();
        private static readonly object s_Lock = new object();

        // A float in [0, 1], both ends included.
        public static float value
        {
            get
            {
                lock (s_Lock)
                    return (float) (s_Random.Next(0, 16777217) / 16777216.0);
            }
        }

        // A float in [min, max], both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // An int in [min, max); min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            lock (s_Lock)
                return s_Random.Next(min, max);
        }
    }
}
