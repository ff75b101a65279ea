/*
 * Single-player block collision service that is initialized with the ISingleplayerPlayer it works
 * for, and is releasable.
 */
using Planet.Model.Singleplayer.Entity.Player;
using Zenjector.Interface;

namespace Planet.Service.Collision
{
	public interface ISingleplayerCollisionBlockService : IReleasable
	{
		void Initialize(ISingleplayerPlayer player);
	}
}
