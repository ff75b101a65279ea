/*
 * Releasable factory that creates a singleplayer player for a given GameType.
 */
using Planet.Enums;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity.Player
{
    public interface ISingleplayerPlayerFactory : IReleasable
    {
        ISingleplayerPlayer CreatePlayer(GameType type);
    }
}
