/*
 * Refines a biome grid by looking at each cell's four direct neighbours in a parent area padded by
 * one cell. Id 32 becomes 5 unless all four neighbours pass BiomesEqualOrMesaPlateau against 32.
 * Id 2 becomes 3 next to any 12. Id 6 becomes 1 next to a 2, 30 or 12, otherwise 21 next to a 21.
 * All other ids pass through.
 */
using Planet.Service.Singleplayer.ChunkContent.Layer;

namespace Planet.Service.SinglePlayer.ChunkContent.Layer
{
    public class GenLayerBiomeEdge : GenLayer
	{
		public GenLayerBiomeEdge(long seed, GenLayer parent) : base(seed)
		{
			Parent = parent;
		}

		public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
		{
			// The padded row width is areaWidth + 2. Output (j, i) sits at (j + 1, i + 1), and its
			// neighbours are one row up, one column right, one column left and one row down.
			int[] parentInts = Parent.GetInts(areaX - 1, areaY - 1, areaWidth + 2, areaHeight + 2);
			int[] ints = new int[areaWidth * areaHeight];
			for (int i = 0; i < areaHeight; ++i)
			{
				for (int j = 0; j < areaWidth; ++j)
				{
					InitChunkSeed(j + areaX, i + areaY);
					int biomeId = parentInts[j + 1 + (i + 1) * (areaWidth + 2)];

					// ReplaceBiomeEdge writes the cell itself and returns true only for id 32;
					// other ids fall through to the checks below.
					if (!ReplaceBiomeEdge(parentInts, ints, j, i, areaWidth, biomeId, 32, 5))
					{
						if (biomeId == 2)
						{
							int i1 = parentInts[j + 1 + (i + 1 - 1) * (areaWidth + 2)];
							int j1 = parentInts[j + 1 + 1 + (i + 1) * (areaWidth + 2)];
							int k1 = parentInts[j + 1 - 1 + (i + 1) * (areaWidth + 2)];
							int l1 = parentInts[j + 1 + (i + 1 + 1) * (areaWidth + 2)];

							if (i1 != 12 && j1 != 12 && k1 != 12 && l1 != 12)
							{
								ints[j + i * areaWidth] = biomeId;
							}
							else
							{
								ints[j + i * areaWidth] = 3;
							}
						}
						else if (biomeId == 6)
						{
							int i1 = parentInts[j + 1 + (i + 1 - 1) * (areaWidth + 2)];
							int j1 = parentInts[j + 1 + 1 + (i + 1) * (areaWidth + 2)];
							int k1 = parentInts[j + 1 - 1 + (i + 1) * (areaWidth + 2)];
							int l1 = parentInts[j + 1 + (i + 1 + 1) * (areaWidth + 2)];

							// The 2, 30 and 12 test wins over the 21 test, so a 6 touching both a
							// 2 and a 21 becomes 1.
							if (i1 != 2 && j1 != 2 && k1 != 2 &&
									l1 != 2 && i1 != 30 && j1 != 30 &&
									k1 != 30 && l1 != 30 && i1 != 12 && j1 != 12 &&
									k1 != 12 && l1 != 12)
							{
								if (i1 != 21 && l1 != 21 && j1 != 21 && k1 != 21)
								{
									ints[j + i * areaWidth] = biomeId;
								}
								else
								{
									ints[j + i * areaWidth] = 21;
								}
							}
							else
							{
								ints[j + i * areaWidth] = 1;
							}
						}
						else
						{
							ints[j + i * areaWidth] = biomeId;
						}
					}
				}
			}
			return ints;
		}

		/// <summary>
		/// Called here with biomeId2 32 and biomeId3 5; a cell whose id is not biomeId2 is left
		/// unwritten and false is returned.
		/// </summary>
		private bool ReplaceBiomeEdge(int[] parentInts, int[] ints, int x, int z, int areaWidth, int biomeId, int biomeId2, int biomeId3)
		{
			if (biomeId != biomeId2)
			{
				return false;
			}
			int i = parentInts[x + 1 + (z + 1 - 1) * (areaWidth + 2)];
			int j = parentInts[x + 1 + 1 + (z + 1) * (areaWidth + 2)];
			int k = parentInts[x + 1 - 1 + (z + 1) * (areaWidth + 2)];
			int l = parentInts[x + 1 + (z + 1 + 1) * (areaWidth + 2)];

			if (BiomesEqualOrMesaPlateau(i, biomeId2) && BiomesEqualOrMesaPlateau(j, biomeId2) && BiomesEqualOrMesaPlateau(k, biomeId2) &&
					BiomesEqualOrMesaPlateau(l, biomeId2))
			{
				ints[x + z * areaWidth] = biomeId;
			}
			else
			{
				ints[x + z * areaWidth] = biomeId3;
			}
			return true;
		}
	}
}
