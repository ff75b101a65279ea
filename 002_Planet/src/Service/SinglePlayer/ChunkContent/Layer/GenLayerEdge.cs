/*
 * Applies one of three edge rules to a parent layer, chosen by the Mode given at construction.
 * CoolWarm turns a 1 into 2 when a direct neighbour is 3 or 4. HeatIce turns a 4 into 3 when a
 * direct neighbour is 1 or 2. Both read a parent area padded by one cell. Special reads the parent
 * area unpadded and, for a random share of non-zero cells, sets extra bits above the low byte.
 */
using Planet.Service.Singleplayer.ChunkContent.Layer;

namespace Planet.Service.SinglePlayer.ChunkContent.Layer
{
    public class GenLayerEdge : GenLayer
	{
		private readonly Mode _mode;

		public GenLayerEdge(long seed, GenLayer parent, Mode edgeMode) : base(seed)
		{
			Parent = parent;
			_mode = edgeMode;
		}

		public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
		{
			switch (_mode)
			{
				case Mode.HeatIce:
					return GetIntsHeatIce(areaX, areaY, areaWidth, areaHeight);

				case Mode.Special:
					return GetIntsSpecial(areaX, areaY, areaWidth, areaHeight);

				case Mode.CoolWarm:
				default:
					// Mode.CoolWarm and any value not listed above end up here.
					return GetIntsCoolWarm(areaX, areaY, areaWidth, areaHeight);
			}
		}

		private int[] GetIntsCoolWarm(int areaX, int areaY, int areaWidth, int areaHeight)
		{
			int i = areaX - 1;
			int j = areaY - 1;
			// k is the padded row width; the centre of output (j1, i1) is parentInts[j1 + 1 + (i1
			// + 1) * k].
			int k = 1 + areaWidth + 1;
			int l = 1 + areaHeight + 1;

			int[] parentInts = Parent.GetInts(i, j, k, l);
			int[] ints = new int[areaWidth * areaHeight];
			for (int i1 = 0; i1 < areaHeight; ++i1)
			{
				for (int j1 = 0; j1 < areaWidth; ++j1)
				{
					InitChunkSeed(j1 + areaX, i1 + areaY);
					int k1 = parentInts[j1 + 1 + (i1 + 1) * k];

					if (k1 == 1)
					{
						int i2 = parentInts[j1 + 1 + (i1 + 1 - 1) * k];
						int i1_2 = parentInts[j1 + 1 + 1 + (i1 + 1) * k];
						int i2_2 = parentInts[j1 + 1 - 1 + (i1 + 1) * k];
						int i1_3 = parentInts[j1 + 1 + (i1 + 1 + 1) * k];
						bool flag = i2 == 3 || i1_2 == 3 || i2_2 == 3 || i1_3 == 3;
						bool flag1 = i2 == 4 || i1_2 == 4 || i2_2 == 4 ||
									 i1_3 == 4;

						if (flag || flag1)
						{
							k1 = 2;
						}
					}
					ints[j1 + i1 * areaWidth] = k1;
				}
			}
			return ints;
		}

		private int[] GetIntsHeatIce(int areaX, int areaY, int areaWidth, int areaHeight)
		{
			int i = areaX - 1;
			int j = areaY - 1;
			int k = 1 + areaWidth + 1;
			int l = 1 + areaHeight + 1;

			int[] parentInts = Parent.GetInts(i, j, k, l);
			int[] ints = new int[areaWidth * areaHeight];
			for (int i1 = 0; i1 < areaHeight; ++i1)
			{
				for (int j1 = 0; j1 < areaWidth; ++j1)
				{
					// This mode makes no random draw and no per-cell seeding.
					int k1 = parentInts[j1 + 1 + (i1 + 1) * k];

					if (k1 == 4)
					{
						int i2 = parentInts[j1 + 1 + (i1 + 1 - 1) * k];
						int j2 = parentInts[j1 + 1 + 1 + (i1 + 1) * k];
						int k2 = parentInts[j1 + 1 - 1 + (i1 + 1) * k];
						int l2 = parentInts[j1 + 1 + (i1 + 1 + 1) * k];
						bool flag = i2 == 2 || j2 == 2 || k2 == 2 || l2 == 2;
						bool flag1 = i2 == 1 || j2 == 1 || k2 == 1 || l2 == 1;

						if (flag1 || flag)
						{
							k1 = 3;
						}
					}
					ints[j1 + i1 * areaWidth] = k1;
				}
			}
			return ints;
		}

		private int[] GetIntsSpecial(int areaX, int areaY, int areaWidth, int areaHeight)
		{
			int[] parentInts = Parent.GetInts(areaX, areaY, areaWidth, areaHeight);
			int[] ints = new int[areaWidth * areaHeight];
			for (int i = 0; i < areaHeight; ++i)
			{
				for (int j = 0; j < areaWidth; ++j)
				{
					InitChunkSeed(j + areaX, i + areaY);
					int k = parentInts[j + i * areaWidth];

					// NextInt(13) is drawn only for non-zero cells. Addition binds before the
					// shift, so a draw of 4 from NextInt(15) gives 5 << 8 = 1280. The mask 3840
					// keeps only bits 8 to 11, and the parent's low bits are kept by the OR.
					if (k != 0 && NextInt(13) == 0)
					{
					    k |= (1 + NextInt(15) << 8) & 3840;
					}
					ints[j + i * areaWidth] = k;
				}
			}
			return ints;
		}
	}
}
