namespace Planet.Enums
{
    /// <summary>
    /// Light bytes of block data: block light in the high four bits, sky light in the low four.
    /// </summary>
    public static class BlockLight
    {
        /// <summary>
        /// Level 1 of both, as a block is made by default.
        /// </summary>
        public const byte Normal = (1 << 4) | 1;
    }
}
