namespace Planet.Enums
{
    /// <summary>
    /// Bits of a vine's metadata: Up is the bit of a vine hanging from the block above (as BlocksDataValue.VinesTop), Broken marks a vine cut with shears, which stops growing.
    /// </summary>
    public static class LianaDirection
    {
        public const int Up = 16;
        public const int Broken = 32;
    }
}
