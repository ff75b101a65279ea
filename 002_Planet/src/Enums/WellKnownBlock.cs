namespace Planet.Enums
{
    /// <summary>
    /// Block ids the tools and the sign item refer to.
    /// </summary>
    public static class WellKnownBlock
    {
        public const int Dirt = 3;
        public const int Sand = 12;
        public const int Gravel = 13;
        public const int Web = 30;
        public const int Farmland = 60;
        public const int Sign = 63;
        public const int WallSign = 68;
        public const int Snow = 78;
        public const int SnowBlock = 80;
        public const int Clay = 82;
        public const int SoulSand = 88;
        public const int Mycelium = 110;
        public const int GrassPath = 208;
    }
}
