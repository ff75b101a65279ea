namespace Planet.Enums
{
    /// <summary>
    /// Block ids the tools, dyes, buckets and bone meal act on.
    /// </summary>
    public static class BlockIdsEnum
    {
        public const int Grass = 2;
        public const int Dirt = 3;
        public const int Sapling = 6;
        public const int Water = 8;
        public const int WaterStill = 9;
        public const int Lava = 10;
        public const int LavaStill = 11;
        public const int TallGrass = 31;
        public const int Poppy = 38;
        public const int BrownMushroomBlock = 39;
        public const int RedMushroomBlock = 40;
        public const int Tnt = 46;
        public const int Fire = 51;
        public const int WheatBlock = 59;
        public const int FarmlandWetted = 60;
        public const int SugarCane = 83;
        public const int MelonStem = 105;
        public const int Liana = 106;
        public const int Cauldron = 118;
        public const int CocoaPlantBlock = 127;
        public const int CarrotBlock = 141;
        public const int PotatoesBlock = 142;
        public const int BeetrootBlocks = 207;
        public const int DirtPath = 208;
    }
}
