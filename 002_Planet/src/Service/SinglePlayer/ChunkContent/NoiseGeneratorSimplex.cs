/*
 * Computes two-dimensional simplex noise. Each point is skewed onto a triangular lattice, the
 * enclosing triangle is found, and the contributions of its three corners are summed. The
 * constructor draws two random offsets and a shuffled permutation table from the given Random.
 * NoiseAt samples the raw coordinates, while AddToNoiseArray samples a grid shifted by the random
 * offsets and adds each value times an amplitude.
 */
using UnityEngine;

namespace Planet.Service.Singleplayer.ChunkContent
{
	public class NoiseGeneratorSimplex
	{
		/// <summary>
		/// Static fields initialize in textual order, so this field must stay above Skew and
		/// Unskew, which read it; if it were moved below them, they would be computed from 0.
		/// </summary>
		public static float SquareRootOfThree = MathU.Sqrt(3.0F);

		/// <summary>
		/// Skew is 0.5(√3 − 1) ≈ 0.366 and maps input space to lattice space. Unskew is (3 − √3)/6
		/// ≈ 0.211 and maps back.
		/// </summary>
		private static readonly float Skew = 0.5F * (SquareRootOfThree - 1.0F);

		/// <summary>
		/// Twelve 3D gradient directions, chosen by hash % 12. Dot reads only their first two
		/// components.
		/// </summary>
		private static readonly int[][] Gradients =
		{
			new[] {1, 1, 0}, new[] {-1, 1, 0}, new[] {1, -1, 0}, new[] {-1, -1, 0},
			new[] {1, 0, 1}, new[] {-1, 0, 1}, new[] {1, 0, -1}, new[] {-1, 0, -1},
			new[] {0, 1, 1}, new[] {0, -1, 1}, new[] {0, 1, -1}, new[] {0, -1, -1}
		};
		private static readonly float Unskew = (3.0F - SquareRootOfThree) / 6.0F;

		private readonly float _xOffset;
		private readonly float _yOffset;
		private readonly int[] permutations;

		public NoiseGeneratorSimplex() : this(new System.Random())
		{
		}

		public NoiseGeneratorSimplex(System.Random random)
		{
			// The upper half mirrors the shuffled lower half, so indices such as k1 + 1 +
			// permutations[l1 + 1], which reach 511, stay in range.
			permutations = new int[512];
			_xOffset = (float) (random.NextDouble() * 256.0D);
			_yOffset = (float) (random.NextDouble() * 256.0D);
			var i = 0;

			while (i < 256)
				permutations[i] = i++;

			for (i = 0; i < 256; i++)
			{
				var j = random.Next(256 - i) + i;
				var l = permutations[i];
				permutations[i] = permutations[j];
				permutations[j] = l;
				permutations[i + 256] = permutations[i];
			}
		}

		public float NoiseAt(float x, float y)
		{
			var f2 = 0.5F * (SquareRootOfThree - 1.0F);
			var f3 = (x + y) * f2;
			var i = Floor(x + f3);
			var j = Floor(y + f3);
			var f4 = (3.0F - SquareRootOfThree) / 6.0F;
			var f5 = (i + j) * f4;
			var f6 = i - f5;
			var f7 = j - f5;
			var f8 = x - f6;
			var f9 = y - f7;
			int i1, j1;

			// The lattice cell splits into two triangles. If the offset from the cell origin has x
			// greater than y, the middle corner is (1, 0); otherwise it is (0, 1). For example,
			// offsets 0.3 and 0.1 give (1, 0).
			if (f8 > f9)
			{
				i1 = 1;
				j1 = 0;
			}
			else
			{
				i1 = 0;
				j1 = 1;
			}

			var f10 = f8 - i1 + f4;
			var f11 = f9 - j1 + f4;
			var f12 = f8 - 1.0F + 2.0F * f4;
			var f13 = f9 - 1.0F + 2.0F * f4;
			var k1 = i & 255;
			var l1 = j & 255;
			var i2 = permutations[k1 + permutations[l1]] % 12;
			var j2 = permutations[k1 + i1 + permutations[l1 + j1]] % 12;
			var k2 = permutations[k1 + 1 + permutations[l1 + 1]] % 12;
			// Each corner contributes (0.5 − r²)^4 times its gradient dot product, and nothing
			// once r² reaches 0.5, so only nearby corners count.
			var f14 = 0.5F - f8 * f8 - f9 * f9;
			float f15;

			if (f14 < 0.0F)
			{
				f15 = 0.0F;
			}
			else
			{
				f14 *= f14;
				f15 = f14 * f14 * Dot(Gradients[i2], f8, f9);
			}

			var f16 = 0.5F - f10 * f10 - f11 * f11;
			float f17;

			if (f16 < 0.0F)
			{
				f17 = 0.0F;
			}
			else
			{
				f16 *= f16;
				f17 = f16 * f16 * Dot(Gradients[j2], f10, f11);
			}

			var f18 = 0.5F - f12 * f12 - f13 * f13;
			float f19;

			if (f18 < 0.0F)
			{
				f19 = 0.0F;
			}
			else
			{
				f18 *= f18;
				f19 = f18 * f18 * Dot(Gradients[k2], f12, f13);
			}

			// The factor 70 scales the summed contributions to a range near −1 to 1.
			return 70.0F * (f15 + f17 + f19);
		}

		/// <summary>
		/// Adds into the array in row order, with x fastest across xSize columns and
		/// ySize rows, weighted by amplitude.
		/// </summary>
		public void AddToNoiseArray(float[] noiseArray, float xOrigin, float yOrigin, int xSize,
			int ySize, float xScale, float yScale, float amplitude)
		{
			var k = 0;

			for (var l = 0; l < ySize; l++)
			{
				// The origin is added to the row index before scaling, so a sample sits at (origin
				// + index) * scale plus the random offset.
				var d3 = (yOrigin + l) * yScale + _yOffset;

				for (var i1 = 0; i1 < xSize; i1++)
				{
					var d2 = (xOrigin + i1) * xScale + _xOffset;
					var d4 = (d2 + d3) * Skew;
					var j1 = Floor(d2 + d4);
					var k1 = Floor(d3 + d4);
					var d5 = (j1 + k1) * Unskew;
					var d6 = j1 - d5;
					var d7 = k1 - d5;
					var d8 = d2 - d6;
					var d9 = d3 - d7;
					int l1, i2;

					if (d8 > d9)
					{
						l1 = 1;
						i2 = 0;
					}
					else
					{
						l1 = 0;
						i2 = 1;
					}

					var d10 = d8 - l1 + Unskew;
					var d11 = d9 - i2 + Unskew;
					var d12 = d8 - 1.0F + 2.0F * Unskew;
					var d13 = d9 - 1.0F + 2.0F * Unskew;
					var j2 = j1 & 255;
					var k2 = k1 & 255;
					var l2 = permutations[j2 + permutations[k2]] % 12;
					var i3 = permutations[j2 + l1 + permutations[k2 + i2]] % 12;
					var j3 = permutations[j2 + 1 + permutations[k2 + 1]] % 12;
					var d14 = 0.5F - d8 * d8 - d9 * d9;
					float d1;

					if (d14 < 0.0F)
					{
						d1 = 0.0F;
					}
					else
					{
						d14 *= d14;
						d1 = d14 * d14 * Dot(Gradients[l2], d8, d9);
					}

					var d15 = 0.5F - d10 * d10 - d11 * d11;
					float d16;

					if (d15 < 0.0F)
					{
						d16 = 0.0F;
					}
					else
					{
						d15 *= d15;
						d16 = d15 * d15 * Dot(Gradients[i3], d10, d11);
					}

					var d17 = 0.5F - d12 * d12 - d13 * d13;
					float d18;

					if (d17 < 0.0F)
					{
						d18 = 0.0F;
					}
					else
					{
						d17 *= d17;
						d18 = d17 * d17 * Dot(Gradients[j3], d12, d13);
					}

					var l3 = k++;
					noiseArray[l3] += 70.0F * (d1 + d16 + d18) * amplitude;
				}
			}
		}

		private static int Floor(float value)
		{
			// Positive values truncate; all others truncate and then subtract one. So 1.7 gives 1
			// and −0.5 gives −1.
			return value > 0 ? (int) value : (int) value - 1;
		}

		private static float Dot(int[] gradient, float x, float y)
		{
			return gradient[0] * x + gradient[1] * y;
		}
	}
}
