namespace Planet.Enums
{
    /// <summary>
    /// Ids of the lit redstone blocks that take the place of the unlit ones.
    /// </summary>
    public static class SpawnBlocks
    {
        public const int GlowingRedstoneOre = 74;
        public const int RedstoneTorchOn = 76;
    }
}
