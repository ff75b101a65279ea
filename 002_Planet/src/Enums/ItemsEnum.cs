namespace Planet.Enums
{
    /// <summary>
    /// Item ids the armour and brewing windows test for.
    /// </summary>
    public static class ItemsEnum
    {
        public const int Pumpkin = 86;
        public const int BlazePowder = 377;
        public const int Skull = 397;
        public const int Elytra = 443;
    }
}
