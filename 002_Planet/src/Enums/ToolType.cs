namespace Planet.Enums
{
    /// <summary>
    /// When two tools could apply, the variant noted on an entry takes priority.
    /// </summary>
    public enum ToolType // NOTE: In comments Variant - takes priority over something (e.g. food over Sword)
    {
        Sword = 0,
        Axe = 1,
        PickAxe = 2, //Variant - full pickaxe
        Shovel = 3,
        Hoe = 4,
        Bow = 5,
        /// <summary>
        /// Bow draw steps follow Bow in order, from 6 to 8.
        /// </summary>
        BowStepOne = 6,
        BowStepTwo = 7,
        BowStepThree = 8,
        FishingRod = 9, //Variant - FishingRodClosed
        FishingRodCast = 10,
        Crossbow = 11,
        CrossbowStep1 = 12,
        /// <summary>
        /// Crossbow load steps run in order from 12 to 15, ending at the charged state.
        /// </summary>
        CrossbowStep2 = 13,
        CrossbowStep3 = 14,
        ChargedCrossbow = 15,
        None = 16
    }
}
