using System;

namespace Planet.Service.Singleplayer.ChunkContent
{
	/// <summary>
	/// Sums octaves of simplex noise.
	/// </summary>
	public class NoiseGeneratorPerlin : NoiseGenerator
	{
		private readonly int _octaves;
		private readonly NoiseGeneratorSimplex[] _simplexNoiseGeneratorArray;

		public NoiseGeneratorPerlin(Random random, int octaves)
		{
			_octaves = octaves;
			_simplexNoiseGeneratorArray = new NoiseGeneratorSimplex[octaves];

			for (var i = 0; i < octaves; i++)
				_simplexNoiseGeneratorArray[i] = new NoiseGeneratorSimplex(random);
		}

		public float[] func_151599_a(float[] p_151599_1_, float p_151599_2_, float p_151599_4_, int p_151599_6_,
			int p_151599_7_, float p_151599_8_, float p_151599_10_, float p_151599_12_)
		{
			return func_151600_a(p_151599_1_, p_151599_2_, p_151599_4_, p_151599_6_, p_151599_7_, p_151599_8_,
				p_151599_10_, p_151599_12_, 0.5F);
		}

		public float[] func_151600_a(float[] p_151600_1_, float p_151600_2_, float p_151600_4_, int p_151600_6_,
			int p_151600_7_, float p_151600_8_, float p_151600_10_, float p_151600_12_, float p_151600_14_)
		{
			float d2;
			float d3;

			// A buffer that is too small or null is replaced, so the caller must use the returned
			// array.
			if (p_151600_1_ != null && p_151600_1_.Length >= p_151600_6_ * p_151600_7_)
			{
				for (var i = 0; i < p_151600_1_.Length; i++)
					p_151600_1_[i] = 0.0F;
			}
			else
			{
				p_151600_1_ = new float[p_151600_6_ * p_151600_7_];
			}

			d2 = 1.0F;
			d3 = 1.0F;

			for (var j = 0; j < _octaves; j++)
			{
				// The scale shrinks by the factor p_151600_12_ each octave. The amplitude is
				// 0.55/d2, so with the default of 0.5, d2 halves and the amplitude doubles: 0.55,
				// 1.1, 2.2, and so on.
				_simplexNoiseGeneratorArray[j].func_151606_a(p_151600_1_, p_151600_2_, p_151600_4_, p_151600_6_,
					p_151600_7_, p_151600_8_ * d3 * d2, p_151600_10_ * d3 * d2, 0.55F / d2);
				d3 *= p_151600_12_;
				d2 *= p_151600_14_;
			}

			return p_151600_1_;
		}

		public float func_151601_a(float p_151601_1_, float p_151601_3_)
		{
			var d2 = 0.0F;
			var d3 = 1.0F;

			for (var i = 0; i < _octaves; i++)
			{
				// The point version scales in the opposite direction: higher octaves are sampled
				// at half frequency and added at double weight.
				d2 += _simplexNoiseGeneratorArray[i].func_151605_a(p_151601_1_ * d3, p_151601_3_ * d3) / d3;
				d3 /= 2.0F;
			}

			return d2;
		}
	}
}
