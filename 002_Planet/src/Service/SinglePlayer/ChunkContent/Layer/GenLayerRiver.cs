/*
 * Draws river edges. Each cell becomes 7 where its collapsed parent value differs from any
 * orthogonal neighbour, and -1 where all five agree. No random draws are made.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerRiver : GenLayer
    {
        public GenLayerRiver(long seed, GenLayer parent) : base(seed)
        {
            Parent = parent;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            int num = areaX - 1;
            int num2 = areaY - 1;
            int num3 = areaWidth + 2;
            int num4 = areaHeight + 2;
            int[] ints = Parent.GetInts(num, num2, num3, num4);
            int[] array = new int[areaWidth*areaHeight];
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    // These read the cells left of, right of, above and below the centre at (j +
                    // 1, i + 1).
                    int num5 = CheckBiome(ints[j + (i + 1)*num3]);
                    int num6 = CheckBiome(ints[j + 2 + (i + 1) * num3]);
                    int num7 = CheckBiome(ints[j + 1 + i * num3]);
                    int num8 = CheckBiome(ints[j + 1 + (i + 2) * num3]);
                    int num9 = CheckBiome(ints[j + 1 + (i + 1)*num3]);
                    if (num9 == num5 && num9 == num7 && num9 == num6 && num9 == num8)
                    {
                        array[j + i*areaWidth] = -1;
                    }
                    else
                    {
                        array[j + i*areaWidth] = 7;
                    }
                }
            }
            return array;
        }

        /// <summary>
        /// Keeps values below 2, including negatives, and collapses the rest to 2 or 3 by parity,
        /// so 5 gives 3 and 8 gives 2. Neighbouring values of the same parity therefore draw no
        /// edge.
        /// </summary>
        private int CheckBiome(int biome)
        {
            if (biome < 2)
            {
                return biome;
            }
            return 2 + (biome & 1);
        }
    }
}
