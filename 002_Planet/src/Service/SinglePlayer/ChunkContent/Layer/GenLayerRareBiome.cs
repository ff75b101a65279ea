/*
 * Replaces value 1 with 129 in about one cell in 57 and copies everything else. It requests a
 * one-cell border from the parent but reads only the centre.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerRareBiome : GenLayer
    {
        public GenLayerRareBiome(long seed, GenLayer parent) : base(seed)
        {
            Parent = parent;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            int[] ints = Parent.GetInts(areaX - 1, areaY - 1, areaWidth + 2, areaHeight + 2);
            int[] array = new int[areaWidth*areaHeight];
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    InitChunkSeed(j + areaX, i + areaY);
                    int num = ints[j + 1 + (i + 1)*(areaWidth + 2)];
                    // The draw happens for every cell, so each cell holding 1 has a 1/57 chance,
                    // and other values ignore the result.
                    if (NextInt(57) == 0)
                    {
                        if (num == 1)
                        {
                            array[j + i*areaWidth] = 129;
                        }
                        else
                        {
                            array[j + i*areaWidth] = num;
                        }
                    }
                    else
                    {
                        array[j + i*areaWidth] = num;
                    }
                }
            }
            return array;
        }
    }
}
