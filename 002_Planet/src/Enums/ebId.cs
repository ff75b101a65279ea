namespace Planet.Enums
{
    /// <summary>
    /// Block ids the mobs' falls and breath test for.
    /// </summary>
    public static class ebId
    {
        public const int WaterFlow = BlockTypes.WaterId;
        public const int Water = BlockTypes.WaterStationaryId;
        public const int BlocksSlimeBlock = BlockTypes.SlimeId;
        public const int BlocksHayBale = BlockTypes.HayBaleId;
    }
}
