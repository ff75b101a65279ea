namespace Planet.Enums
{
    /// <summary>
    /// Block ids by name, as the block classes and items refer to them.
    /// </summary>
    public static class BlockTypes
    {
        public const int StoneId = 1;
        public const int GrassId = 2;
        public const int DirtId = 3;
        public const int CobblestoneId = 4;
        public const int Seedlings = 6;
        public const int WaterId = 8;
        public const int WaterStationaryId = 9;
        public const int GoldOreId = 14;
        public const int IronOreId = 15;
        public const int CoalOreId = 16;
        public const int LapisOreId = 21;
        public const int LapisBlockId = 22;
        public const int SandstoneId = 24;
        public const int CobwebId = 30;
        public const int TallGrassId = 31;
        public const int DeadBushId = 32;
        public const int WoolId = 35;
        public const int Yellowflower = 37;
        public const int PoppyId = 38;
        public const int BrownMushroomId = 39;
        public const int RedMushroomId = 40;
        public const int GoldBlockId = 41;
        public const int IronBlockId = 42;
        public const int DoubleSlabStoneId = 43;
        public const int SlabStoneId = 44;
        public const int TntId = 46;
        public const int CobblestoneMossyId = 48;
        public const int ObsidianId = 49;
        public const int FireId = 51;
        public const int RedstoneWireId = 55;
        public const int DiamondOreId = 56;
        public const int DiamondBlockId = 57;
        public const int CropsId = 59;
        public const int RedstoneOreId = 73;
        public const int RedstoneOreIdActice = 74;
        public const int IceId = 79;
        public const int SugarCaneId = 83;
        public const int NetherrackId = 87;
        public const int PumpkinStemId = 104;
        public const int MelonStemId = 105;
        public const int CauldronId = 118;
        public const int CocoaId = 127;
        public const int EmeraldOreId = 129;
        public const int TripwireId = 132;
        public const int EmeraldBlockId = 133;
        public const int CarrotsId = 141;
        public const int PotatoesId = 142;
        public const int DoublePlantId = 175;
        public const int RedSandstoneId = 179;
        public const int BeetrootId = 207;
        public const int GrassPathId = 208;
    }
}
