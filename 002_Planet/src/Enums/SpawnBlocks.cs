namespace Planet.Enums
{
    /// <summary>
    /// Ids of the lit redstone blocks that take the place of the unlit ones.
    /// </summary>
    public static class SpawnBlocks
    {
        public const int GlowingRedstoneOre = BlockTypes.RedstoneOreIdActice;
        public const int RedstoneTorchOn = BlockTypes.RedstoneTorchOnId;
    }
}
