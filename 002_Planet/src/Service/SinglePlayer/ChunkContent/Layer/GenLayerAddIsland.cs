/*
 * Grows and wears down land along diagonals. Each output cell looks at its centre in the parent
 * grid, read with a one-cell border, and at its four diagonal neighbours. Positive land touching a
 * zero diagonal is sometimes cleared to 0, except that value 4 is never cleared. Zero cells with
 * land on a diagonal sometimes take one of those land values, and they become 4 instead of 0 when
 * the chosen value is 4.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerAddIsland : GenLayer
    {
        public GenLayerAddIsland(long seed, GenLayer parent)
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
            int[] array = new int[areaWidth * areaHeight];
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    // The parent row width is areaWidth + 2, so offsets 0 and 2 give the diagonal
                    // corners and offset 1 gives the centre of cell (j, i).
                    int num5 = ints[j + i * num3];
                    int num6 = ints[j + 2 + i * num3];
                    int num7 = ints[j + (i + 2) * num3];
                    int num8 = ints[j + 2 + (i + 2) * num3];
                    int num9 = ints[j + 1 + (i + 1) * num3];
                    InitChunkSeed(j + areaX, i + areaY);
                    // In this branch the centre is non-zero or all four diagonals are zero. The
                    // cell keeps its value unless it is positive land next to a zero diagonal.
                    if (num9 != 0 || (num5 == 0 && num6 == 0 && num7 == 0 && num8 == 0))
                    {
                        if (num9 > 0 && (num5 == 0 || num6 == 0 || num7 == 0 || num8 == 0))
                        {
                            // One chance in five to clear the land to 0, while value 4 stays
                            // unchanged.
                            if (NextInt(5) == 0)
                            {
                                if (num9 == 4)
                                {
                                    array[j + i * areaWidth] = 4;
                                }
                                else
                                {
                                    array[j + i * areaWidth] = 0;
                                }
                            }
                            else
                            {
                                array[j + i * areaWidth] = num9;
                            }
                        }
                        else
                        {
                            array[j + i * areaWidth] = num9;
                        }
                    }
                    else
                    {
                        // Here the centre is 0 with land on some diagonal. num10 counts the
                        // non-zero diagonals seen so far and grows only when one is found. The
                        // k-th non-zero diagonal replaces num11 with chance 1/k, so each is
                        // equally likely to be chosen, and the first always replaces the initial
                        // 1.
                        int num10 = 1;
                        int num11 = 1;
                        if (num5 != 0 && NextInt(num10++) == 0)
                        {
                            num11 = num5;
                        }
                        if (num6 != 0 && NextInt(num10++) == 0)
                        {
                            num11 = num6;
                        }
                        if (num7 != 0 && NextInt(num10++) == 0)
                        {
                            num11 = num7;
                        }
                        if (num8 != 0 && NextInt(num10++) == 0)
                        {
                            num11 = num8;
                        }
                        // One chance in three to take the chosen value. Otherwise the cell stays
                        // 0, unless the chosen value is 4.
                        if (NextInt(3) == 0)
                        {
                            array[j + i*areaWidth] = num11;
                        }
                        else if (num11 == 4)
                        {
                            array[j + i*areaWidth] = 4;
                        }
                        else
                        {
                            array[j + i * areaWidth] = 0;
                        }
                    }
                }
            }
            return array;
        }
    }
}
