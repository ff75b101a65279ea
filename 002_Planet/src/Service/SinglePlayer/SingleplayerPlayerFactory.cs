/*
 * Creates the singleplayer player for a game mode by resolving the matching interface from the
 * Zenject container. It stores the player in the shared player holder and returns the holder's
 * instance. Release hands back the holder, which in turn hands back the player it holds.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity.Player;
using Zenject;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
	public class SingleplayerPlayerFactory : ISingleplayerPlayerFactory
    {
	    private readonly DiContainer _kernel;
	    private readonly ISingleplayerPlayerHolder _singleplayerPlayerHolder;

        public SingleplayerPlayerFactory(DiContainer kernel, ISingleplayerPlayerHolder singleplayerPlayerHolder)
	    {
	        _kernel = kernel;
	        _singleplayerPlayerHolder = singleplayerPlayerHolder;
	    }

        public IList<IReleasable> Release()
        {
            return new List<IReleasable> { _singleplayerPlayerHolder };
        }

        public ISingleplayerPlayer CreatePlayer(GameType type)
	    {
	        // Only SingleplayerCreative yields a creative player; every other game type gets a
	        // survival player.
	        _singleplayerPlayerHolder.Player = type == GameType.SingleplayerCreative
	            ? (ISingleplayerPlayer) _kernel.Resolve<ICreativeSingleplayerPlayer>()
	            : _kernel.Resolve<ISurvivalSingleplayerPlayer>();

            return _singleplayerPlayerHolder.Player;
	    }
	}
}
