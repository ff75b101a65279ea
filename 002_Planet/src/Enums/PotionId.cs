namespace Planet.Enums
{
    /// <summary>
    /// Potion metadata numbers with a meaning of their own.
    /// </summary>
    public static class PotionId
    {
        /// <summary>
        /// No potion: plain water.
        /// </summary>
        public const int POTION_NONE = 0;
    }
}
