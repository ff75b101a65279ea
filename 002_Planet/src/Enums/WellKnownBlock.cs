namespace Planet.Enums
{
    /// <summary>
    /// Block ids the tools and the sign item refer to.
    /// </summary>
    public static class WellKnownBlock
    {
        /// <summary>
        /// Names alias BlockTypes ids, so values follow any renumbering there.
        /// </summary>
        public const int Dirt = BlockTypes.DirtId;
        public const int Sand = BlockTypes.SandId;
        public const int Gravel = BlockTypes.GravelId;
        public const int Web = BlockTypes.CobwebId;
        public const int Farmland = BlockTypes.FarmlandId;
        public const int Sign = BlockTypes.StandingSignId;
        public const int WallSign = BlockTypes.WallSignId;
        /// <summary>
        /// Snow is the thin layer and SnowBlock the full block. Their ids differ.
        /// </summary>
        public const int Snow = BlockTypes.SnowPlateId;
        public const int SnowBlock = BlockTypes.SnowBlockId;
        public const int Clay = BlockTypes.ClayId;
        public const int SoulSand = BlockTypes.SoulSandId;
        public const int Mycelium = BlockTypes.MyceliumId;
        public const int GrassPath = BlockTypes.GrassPathId;
    }
}
