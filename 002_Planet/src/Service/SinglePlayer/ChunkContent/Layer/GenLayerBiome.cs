/*
 * Turns each parent category value into a biome ID using per-cell random draws. Bits 8 to 11 of
 * the parent value (mask 3840, 0xF00) form a flag that is stripped before the category is read.
 * For example, 513 (0x201) is category 1 with flag 2. A fixed biome in the settings overrides
 * every cell.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerBiome : GenLayer
    {
        /// <summary>
        /// Candidate lists for categories 1 to 4. Repeated entries weight the draw, so _biomeA
        /// yields 2 with chance 3/6 and _biomeD yields 12 with chance 3/4.
        /// </summary>
        private readonly int[] _biomeA =
        {
            2,
            2,
            2,
            35,
            35,
            1
        };

        private readonly int[] _biomeB =
        {
            4,
            29,
            3,
            1,
            27,
            6
        };

        private readonly int[] _biomeC =
        {
            4,
            3,
            5,
            1
        };

        private readonly int[] _biomeD =
        {
            12,
            12,
            12,
            30
        };

        /// <summary>
        /// May be null, in which case no fixed biome applies.
        /// </summary>
        private IChunkProviderSettings _chunkProviderSettings;

        public GenLayerBiome(long seed, GenLayer parent, IChunkProviderSettings chunkProviderSettings = null)
            : base(seed)
        {
            Parent = parent;
            _chunkProviderSettings = chunkProviderSettings;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            int[] array = new int[areaWidth*areaHeight];
            int[] ints = Parent.GetInts(areaX, areaY, areaWidth, areaHeight);
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    // Seeded even when a fixed biome skips the draws.
                    InitChunkSeed(j + areaX, i + areaY);
                    int num = ints[j + i * areaWidth];
                    int num2 = (num & 3840) >> 8;
                    // -3841 is the bitwise complement of 3840, so this clears only the flag bits.
                    num &= -3841;
                    // Any FixedBiome of 0 or more wins over the parent value, and a negative value
                    // turns the override off.
                    if (_chunkProviderSettings != null && _chunkProviderSettings.FixedBiome >= 0)
                    {
                        array[j + i*areaWidth] = _chunkProviderSettings.FixedBiome;
                    }
                    else if (num == 0)
                    {
                        array[j + i*areaWidth] = num;
                    }
                    else if (num == 1)
                    {
                        // A non-zero flag replaces the list with special IDs: 39 one time in
                        // three, otherwise 38.
                        if (num2 > 0)
                        {
                            if (NextInt(3) == 0)
                            {
                                array[j + i*areaWidth] = 39;
                            }
                            else
                            {
                                array[j + i*areaWidth] = 38;
                            }
                        }
                        else
                        {
                            array[j + i*areaWidth] = _biomeA[NextInt(_biomeA.Length)];
                        }
                    }
                    else if (num == 2)
                    {
                        if (num2 > 0)
                        {
                            array[j + i*areaWidth] = 21;
                        }
                        else
                        {
                            array[j + i*areaWidth] = _biomeB[NextInt(_biomeB.Length)];
                        }
                    }
                    else if (num == 3)
                    {
                        if (num2 > 0)
                        {
                            array[j + i*areaWidth] = 32;
                        }
                        else
                        {
                            array[j + i*areaWidth] = _biomeC[NextInt(_biomeC.Length)];
                        }
                    }
                    else if (num == 4)
                    {
                        // Category 4 ignores the flag.
                        array[j + i*areaWidth] = _biomeD[NextInt(_biomeD.Length)];
                    }
                    else
                    {
                        // Any other category, including values above 4 or negative values, falls
                        // back to 1.
                        array[j + i*areaWidth] = 1;
                    }
                }
            }
            return array;
        }
    }
}
