namespace Planet.Enums
{
    /// <summary>
    /// Item ids under which the status effect service keeps the potions' effects.
    /// </summary>
    public static class ebPotionId
    {
        public const int InstantHealth = ItemIdsEnum.PotionItem;
    }
}
