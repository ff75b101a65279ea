namespace Planet.Enums
{
    /// <summary>
    /// Item ids the survival controller tests the hand for.
    /// </summary>
    public static class ItemId
    {
        public const int Bow = 261;
        public const int Firework = 401;
    }
}
