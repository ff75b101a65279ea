/*
 * Survival inventory tabs numbered 0 to 2: armor, craft, status effects.
 */
namespace Planet.Enums.View
{
    public enum SurvivalInventoryWindowButtonType
    {
        Armor = 0,
        Craft = 1,
        StatusEffect = 2
    }
}
