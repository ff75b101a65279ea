namespace Planet.Enums
{
    /// <summary>
    /// Block ids the mobs' falls and breath test for.
    /// </summary>
    public static class ebId
    {
        public const int WaterFlow = 8;
        public const int Water = 9;
        public const int BlocksSlimeBlock = 165;
        public const int BlocksHayBale = 170;
    }
}
