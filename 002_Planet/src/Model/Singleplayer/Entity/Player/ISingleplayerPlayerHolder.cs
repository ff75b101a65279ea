/*
 * Releasable holder that gives read-write access to the current singleplayer player.
 */
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity.Player
{
    public interface ISingleplayerPlayerHolder : IReleasable
    {
        ISingleplayerPlayer Player { get; set; }
    }
}
