/*
 * Builds improved gradient noise on a lattice and adds it, divided by noiseScale, into an array
 * the caller supplies. The constructor draws three random lattice offsets and a shuffled
 * permutation table from the given Random, so the order of draws fixes the noise for a seed.
 * PopulateNoiseArray walks the sample grid and hashes each cell's corners through the table. It
 * takes Grad dot products, smooths them with a quintic fade and blends them with Lerp. A ySize of
 * 1 takes a two-dimensional path in x and z; any other value takes the three-dimensional path.
 */
using System;

namespace Planet.Service.Singleplayer.ChunkContent
{
	internal class NoiseGeneratorImproved
	{
		/// <summary>
		/// The tables are indexed by the low four bits of a hash. The 2D tables equal the X and Z
		/// tables, so Grad with y of 0 gives the same value as Grad2D.
		/// </summary>
		private static readonly float[] GradientX = {1f, -1f, 1f, -1f, 1f, -1f, 1f, -1f, 0f, 0f, 0f, 0f, 1f, 0f, -1f, 0f};
		private static readonly float[] GradientY = {1f, 1f, -1f, -1f, 0f, 0f, 0f, 0f, 1f, -1f, 1f, -1f, 1f, -1f, 1f, -1f};
		private static readonly float[] GradientZ = {0f, 0f, 0f, 0f, 1f, 1f, -1f, -1f, 1f, 1f, -1f, -1f, 0f, 1f, 0f, -1f};
		private static readonly float[] Gradient2DX = {1f, -1f, 1f, -1f, 1f, -1f, 1f, -1f, 0f, 0f, 0f, 0f, 1f, 0f, -1f, 0f};
		private static readonly float[] Gradient2DZ = {0f, 0f, 0f, 0f, 1f, 1f, -1f, -1f, 1f, 1f, -1f, -1f, 0f, 1f, 0f, -1f};
		private readonly int[] _permutations;
		private readonly float _xCoord;
		private readonly float _yCoord;
		private readonly float _zCoord;

		public NoiseGeneratorImproved() : this(new Random())
		{
		}

		public NoiseGeneratorImproved(Random random)
		{
			// The upper 256 entries repeat the lower ones. This keeps lookups such as
			// _permutations[l + 1], with l up to 510, in range without wrapping.
			_permutations = new int[512];
			_xCoord = (float) (random.NextDouble() * 256.0D);
			_yCoord = (float) (random.NextDouble() * 256.0D);
			_zCoord = (float) (random.NextDouble() * 256.0D);
			var i = 0;

			while (i < 256)
				_permutations[i] = i++;

			// Fisher–Yates shuffle: each step swaps entry i with a random entry from i to 255,
			// then copies the settled entry into the upper half.
			for (i = 0; i < 256; i++)
			{
				var j = random.Next(256 - i) + i;
				var l = _permutations[i];
				_permutations[i] = _permutations[j];
				_permutations[j] = l;
				_permutations[i + 256] = _permutations[i];
			}
		}

		public float Grad2D(int hash, float x, float z)
		{
			var i = hash & 15;
			return Gradient2DX[i] * x + Gradient2DZ[i] * z;
		}

		public float Grad(int hash, float x, float y, float z)
		{
			var i = hash & 15;
			return GradientX[i] * x + GradientY[i] * y + GradientZ[i] * z;
		}

		public float Lerp(float amount, float start, float end)
		{
			return start + amount * (end - start);
		}

		public void PopulateNoiseArray(float[] noiseArray, float xOffset, float yOffset, float zOffset, int xSize,
			int ySize, int zSize, float xScale, float yScale, float zScale, float noiseScale)
		{
			int j, l, i3;
			float h3, i3_1;
			int j3;
			float l3;
			int k3;
			float j4;
			int l4, i5;
			float h4;
			int j5;
			float j5_1;
			int k5, l5;
			float i5_1;
			float k5_1;
			int l5_1;
			if (ySize == 1)
			{
				j = 0;
				l = 0;
				i3 = 0;
				int k3_1 = 0;
				h3 = 0.0F;
				i3_1 = 0.0F;
				j3 = 0;
				l3 = 1.0F / noiseScale;

				for (k3 = 0; k3 < xSize; k3++)
				{
					j4 = xOffset + k3 * xScale + _xCoord;
					l4 = (int) j4;

					// A cast truncates toward zero, so a negative coordinate needs one step down
					// to reach its floor. For example, -1.5 casts to -1 and is corrected to -2.
					if (j4 < l4)
						l4--;

					i5 = l4 & 255;
					j4 -= l4;
					// Quintic fade 6t^5 - 15t^4 + 10t^3, which has zero slope at 0 and 1. For t =
					// 0.5 it gives 0.125 * 4 = 0.5.
					h4 = j4 * j4 * j4 * (j4 * (j4 * 6.0F - 15.0F) + 10.0F);

					for (j5 = 0; j5 < zSize; j5++)
					{
						j5_1 = zOffset + j5 * zScale + _zCoord;
						k5 = (int) j5_1;

						if (j5_1 < k5)
							k5--;

						l5 = k5 & 255;
						j5_1 -= k5;
						i5_1 = j5_1 * j5_1 * j5_1 * (j5_1 * (j5_1 * 6.0F - 15.0F) + 10.0F);
						j = _permutations[i5];
						l = _permutations[j] + l5;
						i3 = _permutations[i5 + 1];
						k3_1 = _permutations[i3] + l5;
						h3 = Lerp(h4, Grad2D(_permutations[l], j4, j5_1),
							Grad(_permutations[k3_1], j4 - 1.0F, 0.0F, j5_1));
						i3_1 = Lerp(h4, Grad(_permutations[l + 1], j4, 0.0F, j5_1 - 1.0F),
							Grad(_permutations[k3_1 + 1], j4 - 1.0F, 0.0F, j5_1 - 1.0F));
						k5_1 = Lerp(i5_1, h3, i3_1);
						// The output runs x outer and z inner, so each sample lands at element x *
						// zSize + z.
						l5_1 = j3++;
						// Multiplying by l3, which is 1 / noiseScale, gives a larger weight when a
						// caller passes a smaller noiseScale.
						noiseArray[l5_1] += k5_1 * l3;
					}
				}
			}
			else
			{
				var flag = 0;
				float f3 = 1.0F / noiseScale;
				var j4_1 = -1;
				var k4 = 0;
				var l4_1 = 0;
				var i5_2 = 0;
				var j5_2 = 0;
				var k5_2 = 0;
				var l5_2 = 0;
				float i5_3 = 0;
				float k5_3 = 0;
				float i5_4 = 0;
				float k5_5 = 0;

				for (var xIndex = 0; xIndex < xSize; xIndex++)
				{
					var f4 = xOffset + xIndex * xScale + _xCoord;
					var j4_2 = (int) f4;

					if (f4 < j4_2)
						j4_2--;

					var k4_1 = j4_2 & 255;
					f4 -= j4_2;
					var i5_5 = f4 * f4 * f4 * (f4 * (f4 * 6.0F - 15.0F) + 10.0F);

					for (var j5_3 = 0; j5_3 < zSize; j5_3++)
					{
						var i6 = zOffset + j5_3 * zScale + _zCoord;
						var j6 = (int) i6;

						if (i6 < j6)
							j6--;

						var k6 = j6 & 255;
						i6 -= j6;
						var j5_5 = i6 * i6 * i6 * (i6 * (i6 * 6.0F - 15.0F) + 10.0F);

						for (var k5_4 = 0; k5_4 < ySize; k5_4++)
						{
							var l6 = yOffset + k5_4 * yScale + _yCoord;
							var i7 = (int) l6;

							if (l6 < i7)
								i7--;

							var k7 = i7 & 255;
							l6 -= i7;
							var i7_1 = l6 * l6 * l6 * (l6 * (l6 * 6.0F - 15.0F) + 10.0F);

							// Within one (x, z) column only y changes. The four x-blended edge
							// values are therefore recomputed only at the first y sample or when y
							// moves into another lattice cell; otherwise the cached values are
							// reused.
							if (k5_4 == 0 || k7 != j4_1)
							{
								j4_1 = k7;
								k4 = _permutations[k4_1] + k7;
								l4_1 = _permutations[k4] + k6;
								i5_2 = _permutations[k4 + 1] + k6;
								j5_2 = _permutations[k4_1 + 1] + k7;
								k5_2 = _permutations[j5_2] + k6;
								l5_2 = _permutations[j5_2 + 1] + k6;
								i5_3 = Lerp(i5_5,
									Grad(_permutations[l4_1], f4, l6, i6),
									Grad(_permutations[k5_2], f4 - 1, l6, i6));
								k5_3 = Lerp(i5_5,
									Grad(_permutations[i5_2], f4, l6 - 1, i6),
									Grad(_permutations[l5_2], f4 - 1, l6 - 1, i6));
								i5_4 = Lerp(i5_5,
									Grad(_permutations[l4_1 + 1], f4, l6, i6 - 1),
									Grad(_permutations[k5_2 + 1], f4 - 1, l6, i6 - 1));
								k5_5 = Lerp(i5_5,
									Grad(_permutations[i5_2 + 1], f4, l6 - 1, i6 - 1),
									Grad(_permutations[l5_2 + 1], f4 - 1, l6 - 1, i6 - 1));
							}

							float l7 = Lerp(i7_1, i5_3, k5_3);
							float j7 = Lerp(i7_1, i5_4, k5_5);
							float k7_1 = Lerp(j5_5, l7, j7);
							// Index order is x, then z, then y fastest, so each sample lands at
							// element (x * zSize + z) * ySize + y.
							var j6_1 = flag++;
							noiseArray[j6_1] += k7_1 * f3;
						}
					}
				}
			}
		}
	}
}
