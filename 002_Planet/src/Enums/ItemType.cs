namespace Planet.Enums
{
    /// <summary>
    /// Item type numbers with a meaning of their own in the protocol's item fields.
    /// </summary>
    public static class ItemType
    {
        /// <summary>
        /// No item: an empty slot.
        /// </summary>
        public const int NONE = ItemIdsEnum.None;
    }
}
