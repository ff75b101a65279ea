namespace Planet.Enums
{
    /// <summary>
    /// Item ids the armour and brewing windows test for.
    /// </summary>
    public static class ItemsEnum
    {
        public const int Pumpkin = BlockTypes.PumpkinId;
        public const int BlazePowder = ItemIdsEnum.BlazePowder;
        public const int Skull = ItemIdsEnum.Skull;
        public const int Elytra = ItemIdsEnum.Elytra;
    }
}
