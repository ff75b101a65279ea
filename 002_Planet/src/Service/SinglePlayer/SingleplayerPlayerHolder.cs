/*
 * Keeps the current singleplayer player set by the factory. Reading it before a player is set
 * throws ArgumentNullException, and Release returns the held player for release.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Singleplayer.Entity.Player;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
	public class SingleplayerPlayerHolder : ISingleplayerPlayerHolder
	{
		private ISingleplayerPlayer _player;

		public ISingleplayerPlayer Player
		{
			get
			{
                if(_player == null)
                    throw new ArgumentNullException("_player");
                return _player;
			}
			set { _player = value; }
		}

	    public IList<IReleasable> Release()
	    {
	        return new List<IReleasable> { _player };
	    }
    }
}
