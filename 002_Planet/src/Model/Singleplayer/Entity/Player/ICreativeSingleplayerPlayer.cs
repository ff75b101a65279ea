namespace Planet.Model.Singleplayer.Entity.Player
{
    /// <summary>
    /// The player of a creative world: no hunger, no damage, all blocks at hand.
    /// </summary>
    public interface ICreativeSingleplayerPlayer : ISingleplayerPlayer
    {
    }
}
