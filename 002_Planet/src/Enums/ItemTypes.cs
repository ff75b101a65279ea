namespace Planet.Enums
{
    /// <summary>
    /// Item ids the items test for.
    /// </summary>
    public static class ItemTypes
    {
        public const int Nether_WartId = ItemIdsEnum.NetherWart;
    }
}
