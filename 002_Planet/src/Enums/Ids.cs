namespace Planet.Enums
{
    /// <summary>
    /// Block ids that liquids and redstone blocks look for.
    /// </summary>
    public static class Ids
    {
        /// <summary>
        /// Several names share an id. BlueFlower and RedFlower are both the poppy, and TorchWet1
        /// equals RedstoneTorchOn.
        /// </summary>
        public const int Air = BlockTypes.AirId;
        public const int Tallgrass = BlockTypes.TallGrassId;
        public const int DandelionFlower = BlockTypes.Yellowflower;
        public const int BlueFlower = BlockTypes.PoppyId;
        public const int RedFlower = BlockTypes.PoppyId;
        public const int BrownMushroomFlower = BlockTypes.BrownMushroomId;
        /// <summary>
        /// TorchWet is the ordinary torch id.
        /// </summary>
        public const int TorchWet = BlockTypes.TorchId;
        public const int cropsWheat = BlockTypes.CropsId;
        public const int Tilled = BlockTypes.FarmlandId;
        public const int RedstoneOreLight = BlockTypes.RedstoneOreIdActice;
        public const int RedstoneTorchOff = BlockTypes.RedstoneTorchOffId;
        public const int RedstoneTorchOn = BlockTypes.RedstoneTorchOnId;
        public const int TorchWet1 = BlockTypes.RedstoneTorchOnId;
        /// <summary>
        /// Snow is the thin snow layer id, not the full snow block.
        /// </summary>
        public const int Snow = BlockTypes.SnowPlateId;
        public const int Sugar = BlockTypes.SugarCaneId;
        public const int LilyPad = BlockTypes.LilyPadId;
        public const int Flowers = BlockTypes.DoublePlantId;
        /// <summary>
        /// Error is the stub block id.
        /// </summary>
        public const int Error = BlockTypes.StubBlockId;
    }
}
