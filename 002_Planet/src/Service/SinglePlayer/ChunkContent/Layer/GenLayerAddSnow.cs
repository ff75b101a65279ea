/*
 * Computes one value per cell from a parent layer. Cells the parent marks 0 stay 0, and every
 * other cell becomes 4, 3 or 1 from a per-cell random draw.
 */
using Planet.Service.Singleplayer.ChunkContent.Layer;

namespace Planet.Service.SinglePlayer.ChunkContent.Layer
{
    public class GenLayerAddSnow : GenLayer
    {
        public GenLayerAddSnow(long seed, GenLayer parent)
            : base(seed)
        {
            Parent = parent;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            // The parent is asked for the area grown by one cell on each side, k wide and l high,
            // though only the centre of each cell's neighbourhood is read.
            int i = areaX - 1;
            int j = areaY - 1;
            int k = areaWidth + 2;
            int l = areaHeight + 2;

            int[] parentInt = Parent.GetInts(i, j, k, l);
            int[] ints = new int[areaWidth * areaHeight];
            for (int z = 0; z < areaHeight; z++)
            {
                for (int x = 0; x < areaWidth; x++)
                {
                    // Output cell (x, z) maps to (x + 1, z + 1) in the padded grid; with areaWidth
                    // 4, k is 6 and cell (0, 0) reads parent index 7.
                    int parentVal = parentInt[x + 1 + (z + 1) * k];
                    InitChunkSeed((x + areaX), (z + areaY));

                    if (parentVal == 0)
                    {
                        ints[x + z * areaWidth] = 0;
                    }
                    else
                    {
                        // A draw of 0 gives 4, a draw of 1 gives 3, and any higher draw gives 1.
                        int i1 = NextInt(6);

                        if (i1 == 0)
                            i1 = 4;
                        else if (i1 <= 1)
                            i1 = 3;
                        else
                            i1 = 1;

                        ints[x + z * areaWidth] = i1;
                    }
                }
            }
            return ints;
        }
    }
}
