using System;
using Planet.Model.View.Friendship;
using Zenjector.Interface;

namespace Planet.Controller.Friendship
{
	/// <summary>
	/// Friends window. Show defaults to playerId long.MinValue and showInput false, the same as the
	/// HUD and manager defaults.
	/// </summary>
	public interface IFriendshipController : IInteractableViewController, Zenjector.Interface.IReleasable
	{
		/// <summary>
		/// Occurs when window closed.
		/// </summary>
		event Action<UserInfo> Closed;
		/// <summary>
		/// Occurs when user select invite to map.
		/// </summary>
		event Action<UserInfo> InviteUserSelected;

		/// <summary>
		/// Shows the friendship window.
		/// </summary>
		void Show(long playerId = long.MinValue, bool showInput = false);
	}
}
