/*
 * Root layer with no parent, where each cell independently becomes 1 with chance 1/10, otherwise
 * 0.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerIsland : GenLayer
    {
        public GenLayerIsland(long seed) : base(seed)
        {
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            int[] array = new int[areaWidth*areaHeight];
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    InitChunkSeed(areaX + j, areaY + i);
                    array[j + i*areaWidth] = NextInt(10) == 0 ? 1 : 0;
                }
            }
            // When the area contains world cell (0, 0), that cell is forced to 1. For example,
            // areaX = -2, areaY = -1 and width 5 put it at index 2 + 1 * 5 = 7.
            if (areaX > -areaWidth && areaX <= 0 && areaY > -areaHeight && areaY <= 0)
            {
                array[-areaX + -areaY * areaWidth] = 1;
            }
            return array;
        }
    }
}
