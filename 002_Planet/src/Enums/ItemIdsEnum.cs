namespace Planet.Enums
{
    /// <summary>
    /// Item ids the tools applied to blocks test for: the one place the item ids stand; the other
    /// item id holders (ItemId, ItemType, ToolId, ...) name these members.
    /// </summary>
    public static class ItemIdsEnum
    {
        public const int None = 0;
        public const int IronShovel = 256;
        public const int FlintAndSteel = 259;
        public const int Bow = 261;
        public const int WoodenShovel = 269;
        public const int StoneShovel = 273;
        public const int DiamondShovel = 277;
        public const int GoldShovel = 284;
        public const int WoodenHoe = 290;
        public const int StoneHoe = 291;
        public const int IronHoe = 292;
        public const int DiamondHoe = 293;
        public const int GoldHoe = 294;
        public const int Bucket = 325;
        public const int WaterBucket = 326;
        public const int LavaBucket = 327;
        public const int MilkBucket = 335;
        public const int FishingRod = 346;
        public const int InkSac = 351;
        public const int Shears = 359;
        public const int NetherWart = 372;
        public const int PotionItem = 373;
        public const int GlassBottle = 374;
        public const int BlazePowder = 377;
        public const int Skull = 397;
        public const int Firework = 401;
        public const int Elytra = 443;
    }
}
