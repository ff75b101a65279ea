/*
 * Turns some cells of a biome grid into variant ids, using two parent layers read over the same
 * area padded by one cell. The second parent's value per cell decides three things: whether the
 * cell is kept outright, whether a variant is considered, and whether the variant goes through the
 * Mutated2Base table. A changed id is written only when at least three of the four direct
 * neighbours in the first parent pass BiomesEqualOrMesaPlateau against the cell's own id.
 */
using Planet.Scripts.Enums;
using Planet.Service.Singleplayer.ChunkContent.Layer;

namespace Planet.Service.SinglePlayer.ChunkContent.Layer
{
    public class GenLayerHills : GenLayer
    {
        private readonly GenLayer _parent2;

        public GenLayerHills(long seed, GenLayer parent, GenLayer parent2) : base(seed)
        {
            Parent = parent;
            _parent2 = parent2;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            int[] parentInts = Parent.GetInts(areaX - 1, areaY - 1, areaWidth + 2, areaHeight + 2);
            int[] parent2Ints = _parent2.GetInts(areaX - 1, areaY - 1, areaWidth + 2, areaHeight + 2);
            int[] ints = new int[areaWidth * areaHeight];
            for (int z = 0; z < areaHeight; z++)
            {
                for (int x = 0; x < areaWidth; x++)
                {
                    InitChunkSeed((x + areaX), (z + areaY));
                    int biomeId = parentInts[x + 1 + (z + 1) * (areaWidth + 2)];
                    int val = parent2Ints[x + 1 + (z + 1) * (areaWidth + 2)];
                    // flag holds when val - 2 is a multiple of 29, for example for 2, 31 and 60.
                    bool flag = (val - 2) % 29 == 0;

                    // Values such as 3, 32 and 61 keep any non-zero id below 128 without a draw.
                    if (biomeId != 0 && val >= 2 && (val - 2) % 29 == 1 && biomeId < 128)
                    {
                        ints[x + z * areaWidth] = biomeId;
                    }
                    else if (NextInt(3) != 0 && !flag)
                    {
                        ints[x + z * areaWidth] = biomeId;
                    }
                    else
                    {
                        int inta = biomeId;

                        // Each listed id maps to one variant. 30 and 0 map to themselves, and 1
                        // draws again, giving 18 on 0 and 4 otherwise. Ids that are not listed and
                        // fail BiomesEqualOrMesaPlateau against 38 keep their own id.
                        if (biomeId == 2)
                            inta = 17;
                        else if (biomeId == 4)
                            inta = 18;
                        else if (biomeId == 27)
                            inta = 28;
                        else if (biomeId == 29)
                            inta = 1;
                        else if (biomeId == 5)
                            inta = 19;
                        else if (biomeId == 32)
                            inta = 33;
                        else if (biomeId == 30)
                            inta = 30;
                        else if (biomeId == 1)
                            if (NextInt(3) == 0)
                                inta = 18;
                            else
                                inta = 4;
                        else if (biomeId == 12)
                            inta = 13;
                        else if (biomeId == 21)
                            inta = 22;
                        else if (biomeId == 0)
                            inta = 0;
                        else if (biomeId == 3)
                            inta = 34;
                        else if (biomeId == 35)
                            inta = 36;
                        else if (BiomesEqualOrMesaPlateau(biomeId, 38))
                            inta = 37;
                        else if (biomeId == 0 && NextInt(3) == 0)
                        {
                            if (NextInt(2) == 0)
                                inta = 1;
                            else
                                inta = 4;
                        }

                        // With flag set, a changed id is replaced by the Mutated2Base entry for
                        // the original id, or by the original id when the table has none, which
                        // then leaves the cell unchanged.
                        if (flag && inta != biomeId)
                        {
                            inta = Mutated2Base.ContainsKey((BiomeType)biomeId) ? (int)Mutated2Base[(BiomeType)biomeId] : biomeId;
                        }

                        // An unchanged id is written directly, without reading neighbours.
                        if (inta == biomeId)
                        {
                            ints[x + z * areaWidth] = biomeId;
                        }
                        else
                        {
                            int i2 = parentInts[x + 1 + (z + 1 - 1) * (areaWidth + 2)];
                            int j2 = parentInts[x + 1 + 1 + (z + 1) * (areaWidth + 2)];
                            int k2 = parentInts[x + 1 - 1 + (z + 1) * (areaWidth + 2)];
                            int l2 = parentInts[x + 1 + (z + 1 + 1) * (areaWidth + 2)];
                            int i3 = 0;

                            if (BiomesEqualOrMesaPlateau(i2, biomeId))
                                i3++;
                            if (BiomesEqualOrMesaPlateau(j2, biomeId))
                                i3++;
                            if (BiomesEqualOrMesaPlateau(k2, biomeId))
                                i3++;
                            if (BiomesEqualOrMesaPlateau(l2, biomeId))
                                i3++;

                            // Example: cell id 2, no flag, draw 0 gives 17. With three neighbours
                            // of 2 and a fourth that fails the test, the count is 3 and the cell
                            // becomes 17; with only two matches it stays 2.
                            if (i3 >= 3)
                                ints[x + z * areaWidth] = inta;
                            else
                                ints[x + z * areaWidth] = biomeId;
                        }
                    }
                }
            }
            return ints;
        }
    }
}
