/*
 * Turns some isolated ocean into land. A 0 cell whose four orthogonal neighbours are also 0
 * becomes 1 with chance 1/2, and all other cells copy the parent.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerRemoveTooMuchOcean : GenLayer
    {
        public GenLayerRemoveTooMuchOcean(long seed, GenLayer parent)
            : base(seed)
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
            int[] array = new int[areaHeight*areaWidth];
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    // These are the neighbours above, right of, left of and below the centre, read
                    // from the grid padded by one cell with row width areaWidth + 2.
                    int num5 = ints[j + 1 + (i + 1 - 1)*(areaWidth + 2)];
                    int num6 = ints[j + 1 + 1 + (i + 1)*(areaWidth + 2)];
                    int num7 = ints[j + 1 - 1 + (i + 1)*(areaWidth + 2)];
                    int num8 = ints[j + 1 + (i + 1 + 1)*(areaWidth + 2)];
                    int num9 = ints[j + 1 + (i + 1)*num3];
                    array[j + i*areaWidth] = num9;
                    InitChunkSeed(j + areaX, i + areaY);
                    // The && chain calls NextInt only when all five cells are 0. Since the seed
                    // was just reset for this cell, skipping the draw elsewhere changes no other
                    // cell's result.
                    if (num9 == 0 && num5 == 0 && num6 == 0 && num7 == 0 && num8 == 0 && NextInt(2) == 0)
                    {
                        array[j + i*areaWidth] = 1;
                    }
                }
            }
            return array;
        }
    }
}
