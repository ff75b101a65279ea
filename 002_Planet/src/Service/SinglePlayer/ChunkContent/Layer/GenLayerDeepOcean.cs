/*
 * Marks ocean cells fully surrounded by ocean. A cell that is 0, and whose four orthogonal
 * neighbours in the padded parent grid are also 0, becomes 24. Every other cell copies its parent
 * value. No random draws are made.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerDeepOcean : GenLayer
    {
        public GenLayerDeepOcean(long seed, GenLayer parent)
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
            int[] array = new int[areaWidth*areaHeight];
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    // The row width is areaWidth + 2 and the centre sits at (j + 1, i + 1), so
                    // these read the cells above, right of, left of and below the centre.
                    int num5 = ints[j + 1 + (i + 1 - 1)*(areaWidth + 2)];
                    int num6 = ints[j + 1 + 1 + (i + 1)*(areaWidth + 2)];
                    int num7 = ints[j + 1 - 1 + (i + 1)*(areaWidth + 2)];
                    int num8 = ints[j + 1 + (i + 1 + 1)*(areaWidth + 2)];
                    int num9 = ints[j + 1 + (i + 1)*num3];
                    int num10 = 0;
                    if (num5 == 0)
                    {
                        num10++;
                    }
                    if (num6 == 0)
                    {
                        num10++;
                    }
                    if (num7 == 0)
                    {
                        num10++;
                    }
                    if (num8 == 0)
                    {
                        num10++;
                    }
                    // num10 > 3 means all four neighbours are 0, so three zero neighbours are not
                    // enough.
                    if (num9 == 0 && num10 > 3)
                    {
                        array[j + i*areaWidth] = 24;
                    }
                    else
                    {
                        array[j + i*areaWidth] = num9;
                    }
                }
            }
            return array;
        }
    }
}
