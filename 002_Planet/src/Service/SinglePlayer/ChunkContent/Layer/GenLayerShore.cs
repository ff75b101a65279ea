namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    /// <summary>
    /// Puts a shore between land and ocean: beaches in general, cold beaches next to snowy biomes,
    /// stone beaches next to extreme hills, and jungle edges where a jungle meets an unfitting
    /// biome. Mesas bordering other land turn to desert.
    /// </summary>
    public class GenLayerShore : GenLayer
    {
        public GenLayerShore(long seed, GenLayer parent) : base(seed)
        {
            Parent = parent;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            // The parent area is one cell wider on every side, so each output cell has all four
            // direct neighbours. Diagonals are never read.
            int parentWidth = areaWidth + 2;
            int[] ints = Parent.GetInts(areaX - 1, areaY - 1, parentWidth, areaHeight + 2);
            int[] array = new int[areaWidth * areaHeight];
            // Each output cell depends only on parent ids, never on other output cells, so the
            // cells can be computed in any order.
            for (int i = 0; i < areaHeight; i++)
            {
                for (int j = 0; j < areaWidth; j++)
                {
                    InitChunkSeed(j + areaX, i + areaY);
                    // The centre sits at (j + 1, i + 1) in the padded grid. up is the row before
                    // it and down the row after.
                    int biomeId = ints[j + 1 + (i + 1) * parentWidth];
                    int up = ints[j + 1 + i * parentWidth];
                    int right = ints[j + 2 + (i + 1) * parentWidth];
                    int left = ints[j + (i + 1) * parentWidth];
                    int down = ints[j + 1 + (i + 2) * parentWidth];
                    int result = biomeId;

                    if (IsJungle(biomeId))
                    {
                        // An unfitting neighbour wins over the sea, so such a jungle becomes 23
                        // even at the coast. Oceanic neighbours count as fitting, so only a jungle
                        // whose neighbours all fit can become 16.
                        if (!IsJungleCompatible(up) || !IsJungleCompatible(right) || !IsJungleCompatible(left) || !IsJungleCompatible(down))
                        {
                            result = 23;
                        }
                        else if (IsOceanic(up) || IsOceanic(right) || IsOceanic(left) || IsOceanic(down))
                        {
                            result = 16;
                        }
                    }
                    else if (biomeId == 3 || biomeId == 34 || biomeId == 20)
                    {
                        // Extreme hills fall into the sea as a stone beach.
                        result = ReplaceIfNeighbourOcean(biomeId, up, right, left, down, 25);
                    }
                    else if (IsSnowy(biomeId))
                    {
                        result = ReplaceIfNeighbourOcean(biomeId, up, right, left, down, 26);
                    }
                    else if (biomeId == 37 || biomeId == 38)
                    {
                        // A mesa whose land neighbours are not all mesas gets a desert rim.
                        if (!IsOceanic(up) && !IsOceanic(right) && !IsOceanic(left) && !IsOceanic(down) &&
                            (!IsMesa(up) || !IsMesa(right) || !IsMesa(left) || !IsMesa(down)))
                        {
                            result = 2;
                        }
                    }
                    else if (biomeId != 0 && biomeId != 24 && biomeId != 7 && biomeId != 6)
                    {
                        result = ReplaceIfNeighbourOcean(biomeId, up, right, left, down, 16);
                    }

                    array[j + i * areaWidth] = result;
                }
            }
            return array;
        }

        private static bool IsJungle(int biomeId)
        {
            return biomeId == 21 || biomeId == 22 || biomeId == 149;
        }

        private static bool IsJungleCompatible(int biomeId)
        {
            return IsJungle(biomeId) || biomeId == 23 || biomeId == 151 || biomeId == 4 || biomeId == 5 || IsOceanic(biomeId);
        }

        private static bool IsMesa(int biomeId)
        {
            return biomeId == 37 || biomeId == 38 || biomeId == 39 || biomeId == 165 || biomeId == 166 || biomeId == 167;
        }

        private static bool IsOceanic(int biomeId)
        {
            return biomeId == 0 || biomeId == 24;
        }

        private static bool IsSnowy(int biomeId)
        {
            return biomeId == 12 || biomeId == 13 || biomeId == 30 || biomeId == 31 || biomeId == 140 || biomeId == 158;
        }

        private static int ReplaceIfNeighbourOcean(int biomeId, int up, int right, int left, int down, int shoreId)
        {
            // This guards callers whose own id could be oceanic; for the present callers it never
            // is.
            if (IsOceanic(biomeId))
            {
                return biomeId;
            }

            return IsOceanic(up) || IsOceanic(right) || IsOceanic(left) || IsOceanic(down) ? shoreId : biomeId;
        }
    }
}
