namespace Planet.Enums
{
    /// <summary>
    /// Item ids of the shovels and hoes, which turn ground blocks into paths and farmland.
    /// </summary>
    public static class ToolId
    {
        public const int IronShovel = 256;
        public const int WoodenShovel = 269;
        public const int StoneShovel = 273;
        public const int DiamondShovel = 277;
        public const int GoldShovel = 284;
        public const int WoodenHoe = 290;
        public const int StoneHoe = 291;
        public const int IronHoe = 292;
        public const int DiamondHoe = 293;
        public const int GoldHoe = 294;
    }
}
