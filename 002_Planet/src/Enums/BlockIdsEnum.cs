namespace Planet.Enums
{
    /// <summary>
    /// Block ids the tools, dyes, buckets and bone meal act on.
    /// </summary>
    public static class BlockIdsEnum
    {
        /// <summary>
        /// Each name aliases a BlockTypes id, so renumbering there carries over here. Being const,
        /// the values are compiled into callers, which must be rebuilt.
        /// </summary>
        public const int Grass = BlockTypes.GrassId;
        public const int Dirt = BlockTypes.DirtId;
        public const int Sapling = BlockTypes.Seedlings;
        public const int Water = BlockTypes.WaterId;
        public const int WaterStill = BlockTypes.WaterStationaryId;
        public const int Lava = BlockTypes.LavaId;
        public const int LavaStill = BlockTypes.LavaStationaryId;
        public const int TallGrass = BlockTypes.TallGrassId;
        public const int Poppy = BlockTypes.PoppyId;
        public const int BrownMushroomBlock = BlockTypes.BrownMushroomId;
        public const int RedMushroomBlock = BlockTypes.RedMushroomId;
        public const int Tnt = BlockTypes.TntId;
        public const int Fire = BlockTypes.FireId;
        public const int WheatBlock = BlockTypes.CropsId;
        /// <summary>
        /// There is no separate wet farmland id; this is the plain farmland id.
        /// </summary>
        public const int FarmlandWetted = BlockTypes.FarmlandId;
        public const int SugarCane = BlockTypes.SugarCaneId;
        public const int MelonStem = BlockTypes.MelonStemId;
        /// <summary>
        /// Liana is the vines id.
        /// </summary>
        public const int Liana = BlockTypes.VinesId;
        public const int Cauldron = BlockTypes.CauldronId;
        public const int CocoaPlantBlock = BlockTypes.CocoaId;
        public const int CarrotBlock = BlockTypes.CarrotsId;
        public const int PotatoesBlock = BlockTypes.PotatoesId;
        public const int BeetrootBlocks = BlockTypes.BeetrootId;
        /// <summary>
        /// DirtPath is the grass path id, the same one WellKnownBlock.GrassPath uses.
        /// </summary>
        public const int DirtPath = BlockTypes.GrassPathId;
    }
}
