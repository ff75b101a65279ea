namespace Planet.Enums
{
    /// <summary>
    /// Item ids the survival controller tests the hand for.
    /// </summary>
    public static class ItemId
    {
        public const int Bow = ItemIdsEnum.Bow;
        public const int Firework = ItemIdsEnum.Firework;
    }
}
