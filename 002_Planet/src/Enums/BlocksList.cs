namespace Planet.Enums
{
    /// <summary>
    /// Block ids the block base classes test for; StubBlock stands for a block of a chunk that is not loaded.
    /// </summary>
    public static class BlocksList
    {
        public const int Bedrock = BlockTypes.BedrockId;
        public const int Water = BlockTypes.WaterId;
        public const int StillWater = BlockTypes.WaterStationaryId;
        public const int Lava = BlockTypes.LavaId;
        public const int StillLava = BlockTypes.LavaStationaryId;
        public const int Torches = BlockTypes.TorchId;
        public const int WoodenPlate = BlockTypes.WoodPressurePlateId;
        public const int StoneButton = BlockTypes.StoneButtonId;
        public const int Portal = BlockTypes.PortalId;
        public const int StubBlock = BlockTypes.StubBlockId;
    }
}
