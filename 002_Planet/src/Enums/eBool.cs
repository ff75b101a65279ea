namespace Planet.Enums
{
    /// <summary>
    /// A flag stored as a number in saved data.
    /// </summary>
    public static class eBool
    {
        public const byte False = 0;
        public const byte True = 1;
    }
}
