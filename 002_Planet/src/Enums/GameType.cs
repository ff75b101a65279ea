// Don't confuse case with Planet.Enums.GlobalGameType !
namespace Planet.Enums
{
    /// <summary>
    /// Plain sequential values 0 to 5, unlike the bit-flag values of GlobalGameType.
    /// </summary>
    public enum GameType
    {
        Survival = 0,
        Creative = 1,
        SingleplayerSurvival = 2,
        SingleplayerCreative = 3,
        Tutorial = 4,
        OwnedRooms = 5
    }
}
