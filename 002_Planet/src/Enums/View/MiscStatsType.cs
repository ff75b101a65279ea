/*
 * Misc stats kinds: none (0) or battle mode (1).
 */
namespace Planet.Enums.View
{
    public enum MiscStatsType
    {
        None = 0,
        BattleMode = 1
    }
}
