namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    /// <summary>
    /// Removes single-cell bumps: a cell whose left and right neighbours agree, or whose upper and
    /// lower neighbours agree, takes that shared value.
    /// </summary>
    public class GenLayerSmooth : GenLayer
    {
        public GenLayerSmooth(long seed, GenLayer parent) : base(seed)
        {
            Parent = parent;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            int parentWidth = areaWidth + 2;
            int[] ints = Parent.GetInts(areaX - 1, areaY - 1, parentWidth, areaHeight + 2);
            int[] array = new int[areaWidth * areaHeight];
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    int left = ints[j + (i + 1) * parentWidth];
                    int right = ints[j + 2 + (i + 1) * parentWidth];
                    int up = ints[j + 1 + i * parentWidth];
                    int down = ints[j + 1 + (i + 2) * parentWidth];
                    int center = ints[j + 1 + (i + 1) * parentWidth];

                    if (left == right && up == down)
                    {
                        // Both pairs agree: one of the two values is picked from the cell's own
                        // random stream.
                        InitChunkSeed(j + areaX, i + areaY);
                        center = NextInt(2) == 0 ? left : up;
                    }
                    else if (left == right)
                    {
                        center = left;
                    }
                    else if (up == down)
                    {
                        center = up;
                    }

                    array[j + i * areaWidth] = center;
                }
            }
            return array;
        }
    }
}
