namespace Planet.Tools
{
    /// <summary>
    /// Two-dimensional simplex noise: a smooth value in about -1 to 1 that changes gradually with
    /// the position and repeats every 256 units.
    /// </summary>
    public static class PerlinSimplexNoise
    {
        private static readonly float F2 = 0.5f * ((float) System.Math.Sqrt(3.0) - 1f);
        private static readonly float G2 = (3f - (float) System.Math.Sqrt(3.0)) / 6f;

        private static readonly int[][] Gradients =
        {
            new[] {1, 1}, new[] {-1, 1}, new[] {1, -1}, new[] {-1, -1},
            new[] {1, 0}, new[] {-1, 0}, new[] {0, 1}, new[] {0, -1}
        };

        /// <summary>
        /// A fixed shuffle of 0 to 255, repeated once so that indices up to 511 need no wrapping.
        /// </summary>
        private static readonly int[] Permutation = CreatePermutation();

        // ReSharper disable once InconsistentNaming
        public static float noise(float x, float y)
        {
            // Skew the input to find the simplex cell, then unskew to get the first corner.
            float s = (x + y) * F2;
            int i = FastFloor(x + s);
            int j = FastFloor(y + s);
            float t = (i + j) * G2;
            float x0 = x - (i - t);
            float y0 = y - (j - t);

            int i1 = x0 > y0 ? 1 : 0;
            int j1 = x0 > y0 ? 0 : 1;

            float x1 = x0 - i1 + G2;
            float y1 = y0 - j1 + G2;
            float x2 = x0 - 1f + 2f * G2;
            float y2 = y0 - 1f + 2f * G2;

            int ii = i & 255;
            int jj = j & 255;

            float n0 = Corner(Permutation[ii + Permutation[jj]], x0, y0);
            float n1 = Corner(Permutation[ii + i1 + Permutation[jj + j1]], x1, y1);
            float n2 = Corner(Permutation[ii + 1 + Permutation[jj + 1]], x2, y2);

            // Scaled so that the result stays within about -1 to 1.
            return 70f * (n0 + n1 + n2);
        }

        private static float Corner(int hash, float x, float y)
        {
            float t = 0.5f - x * x - y * y;
            if (t < 0f)
            {
                return 0f;
            }
            var gradient = Gradients[hash & 7];
            t *= t;
            return t * t * (gradient[0] * x + gradient[1] * y);
        }

        private static int[] CreatePermutation()
        {
            var values = new int[256];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = i;
            }
            var random = new System.Random(0);
            for (int i = values.Length - 1; i > 0; i--)
            {
                int k = random.Next(i + 1);
                int swap = values[i];
                values[i] = values[k];
                values[k] = swap;
            }
            var result = new int[512];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = values[i & 255];
            }
            return result;
        }

        private static int FastFloor(float value)
        {
            int truncated = (int) value;
            return value < truncated ? truncated - 1 : truncated;
        }
    }
}
