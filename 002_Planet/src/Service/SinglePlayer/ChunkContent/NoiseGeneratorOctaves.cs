/*
 * Sums several layers of improved noise into one array. Each octave samples at half the previous
 * frequency and adds with double the weight. All octave generators draw from the same Random in
 * turn, so one seed yields the same set of layers.
 */
using UnityEngine;

namespace Planet.Service.Singleplayer.ChunkContent
{
	public class NoiseGeneratorOctaves
	{
		private readonly NoiseGeneratorImproved[] _generatorCollection;
		private readonly int _octaves;

		public NoiseGeneratorOctaves(System.Random seed, int octavesIn)
		{
			_octaves = octavesIn;
			_generatorCollection = new NoiseGeneratorImproved[octavesIn];

			for (var i = 0; i < octavesIn; i++)
				_generatorCollection[i] = new NoiseGeneratorImproved(seed);
		}

		public float[] GenerateNoiseOctaves(float[] noiseArray, int xOffset, int yOffset, int zOffset, int xSize,
			int ySize, int zSize, float xScale, float yScale, float zScale)
		{
			float d3;

			// A supplied array is zeroed and reused, not resized, so it must already hold xSize *
			// ySize * zSize entries.
			if (noiseArray == null)
			{
				noiseArray = new float[xSize * ySize * zSize];
			}
			else
			{
				for (var i = 0; i < noiseArray.Length; i++)
					noiseArray[i] = 0.0F;
			}

			d3 = 1.0F;

			for (var j = 0; j < _octaves; j++)
			{
				var f4 = xOffset * d3 * xScale;
				var f5 = yOffset * d3 * yScale;
				var f6 = zOffset * d3 * zScale;
				long i1 = MathU.FloorToInt(f4);
				long j1 = MathU.FloorToInt(f6);
				f4 -= i1;
				f6 -= j1;
				// The whole-number parts of x and z wrap modulo 16777216 while the fractional part
				// is kept, which holds large offsets where a float still keeps fractions. The y
				// offset is not wrapped.
				i1 %= 16777216L;
				j1 %= 16777216L;
				f4 += i1;
				f6 += j1;

				_generatorCollection[j].PopulateNoiseArray(noiseArray, f4, f5, f6, xSize, ySize, zSize, xScale * d3,
					yScale * d3, zScale * d3, d3);
				d3 /= 2.0F;
			}

			return noiseArray;
		}

		/// <summary>
		/// The 2D form uses a fixed yOffset of 10 and one Y layer. unusedValue is ignored.
		/// </summary>
		public float[] GenerateNoiseOctaves(float[] noiseArray, int xOffset, int zOffset, int xSize, int zSize,
			float xScale, float zScale, float unusedValue)
		{
			return GenerateNoiseOctaves(noiseArray, xOffset, 10, zOffset, xSize, 1, zSize, xScale, 1.0F, zScale);
		}
	}
}
