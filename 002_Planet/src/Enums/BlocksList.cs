namespace Planet.Enums
{
    /// <summary>
    /// Block ids the block base classes test for; StubBlock stands for a block of a chunk that is not loaded.
    /// </summary>
    public static class BlocksList
    {
        public const int Bedrock = 7;
        public const int Water = 8;
        public const int StillWater = 9;
        public const int Lava = 10;
        public const int StillLava = 11;
        public const int Torches = 50;
        public const int WoodenPlate = 72;
        public const int StoneButton = 77;
        public const int Portal = 90;
        public const int StubBlock = 255;
    }
}
