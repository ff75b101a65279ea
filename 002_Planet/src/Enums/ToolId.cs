namespace Planet.Enums
{
    /// <summary>
    /// Item ids of the shovels and hoes, which turn ground blocks into paths and farmland.
    /// </summary>
    public static class ToolId
    {
        public const int IronShovel = ItemIdsEnum.IronShovel;
        public const int WoodenShovel = ItemIdsEnum.WoodenShovel;
        public const int StoneShovel = ItemIdsEnum.StoneShovel;
        public const int DiamondShovel = ItemIdsEnum.DiamondShovel;
        public const int GoldShovel = ItemIdsEnum.GoldShovel;
        public const int WoodenHoe = ItemIdsEnum.WoodenHoe;
        public const int StoneHoe = ItemIdsEnum.StoneHoe;
        public const int IronHoe = ItemIdsEnum.IronHoe;
        public const int DiamondHoe = ItemIdsEnum.DiamondHoe;
        public const int GoldHoe = ItemIdsEnum.GoldHoe;
    }
}
