using System;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.Controller.Friendship
{
	/// <summary>
	/// Controller of friendship permissions dialog
	/// </summary>
	public interface ITwoCheckboxDialogWindowController : IDialogWindowController
	{
		/// <summary>
		/// Occurs when dialog window closed.
		/// </summary>
		event Action<WindowButtonType, bool, bool> Closed;

		/// <summary>
		/// Each Show variant takes the edit and teleport permissions as the two checkbox states.
		/// Closed reports the button and two bools back.
		/// </summary>
		void ShowFriendshipPermissionsChangeRequestReceivedWindow(string username, bool allowEdit, bool allowTeleport);
		void ShowFriendshipRequestReceivedWindow(string username, bool allowEdit, bool allowTeleport);
		void ShowFriendshipRequestSendWindow(string username, bool allowEdit, bool allowTeleport);
	}
}
