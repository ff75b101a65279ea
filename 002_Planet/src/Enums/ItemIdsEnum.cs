namespace Planet.Enums
{
    /// <summary>
    /// Item ids the tools applied to blocks test for.
    /// </summary>
    public static class ItemIdsEnum
    {
        public const int FlintAndSteel = 259;
        public const int Bucket = 325;
        public const int WaterBucket = 326;
        public const int LavaBucket = 327;
        public const int Shears = 359;
        public const int PotionItem = 373;
        public const int GlassBottle = 374;
    }
}
