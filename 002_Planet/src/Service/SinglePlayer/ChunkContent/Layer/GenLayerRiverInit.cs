/*
 * Gives every positive parent cell a random value from 2 to 300000, since NextInt(299999) returns
 * 0 to 299998. Cells at 0 or below become 0.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerRiverInit : GenLayer
    {
        public GenLayerRiverInit(long seed, GenLayer parent) : base(seed)
        {
            Parent = parent;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            int[] ints = Parent.GetInts(areaX, areaY, areaWidth, areaHeight);
            int[] array = new int[areaWidth*areaHeight];
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    InitChunkSeed(j + areaX, i + areaY);
                    array[j + i * areaWidth] = ints[j + i * areaWidth] > 0 ? NextInt(299999) + 2 : 0;
                }
            }
            return array;
        }
    }
}
