/*
 * Sums layers of 2D simplex noise, with one NoiseGeneratorSimplex per octave built in turn from
 * the same Random. GenerateNoiseArray fills a flat grid, with the scale shrinking each octave.
 * NoiseAt evaluates a single point.
 */
using System;

namespace Planet.Service.Singleplayer.ChunkContent
{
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

		public float[] GenerateNoiseArray(float[] noiseArray, float xOrigin, float zOrigin, int xSize,
			int zSize, float xScale, float zScale, float scaleFactor)
		{
			return GenerateNoiseArray(noiseArray, xOrigin, zOrigin, xSize, zSize, xScale,
				zScale, scaleFactor, 0.5F);
		}

		public float[] GenerateNoiseArray(float[] noiseArray, float xOrigin, float zOrigin, int xSize,
			int zSize, float xScale, float zScale, float scaleFactor, float frequencyFactor)
		{
			float d2;
			float d3;

			// An array at least xSize * zSize long is zeroed across its whole length and reused. A
			// null or shorter array is replaced by a new one.
			if (noiseArray != null && noiseArray.Length >= xSize * zSize)
			{
				for (var i = 0; i < noiseArray.Length; i++)
					noiseArray[i] = 0.0F;
			}
			else
			{
				noiseArray = new float[xSize * zSize];
			}

			d2 = 1.0F;
			d3 = 1.0F;

			for (var j = 0; j < _octaves; j++)
			{
				// The scale shrinks by the factor scaleFactor each octave. The amplitude is
				// 0.55/d2, so with the default of 0.5, d2 halves and the amplitude doubles: 0.55,
				// 1.1, 2.2, and so on.
				_simplexNoiseGeneratorArray[j].AddToNoiseArray(noiseArray, xOrigin, zOrigin, xSize,
					zSize, xScale * d3 * d2, zScale * d3 * d2, 0.55F / d2);
				d3 *= scaleFactor;
				d2 *= frequencyFactor;
			}

			return noiseArray;
		}

		public float NoiseAt(float x, float z)
		{
			var d2 = 0.0F;
			var d3 = 1.0F;

			for (var i = 0; i < _octaves; i++)
			{
				// Each octave halves the frequency and doubles the weight. With three octaves the
				// result is n0(x, z) + 2 n1(x/2, z/2) + 4 n2(x/4, z/4).
				d2 += _simplexNoiseGeneratorArray[i].NoiseAt(x * d3, z * d3) / d3;
				d3 /= 2.0F;
			}

			return d2;
		}
	}
}
