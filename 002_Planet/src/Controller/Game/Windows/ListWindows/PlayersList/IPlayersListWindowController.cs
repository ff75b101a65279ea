using System;
using Planet.Controller.Shared.Windows.ListWindow;
using Planet.Enums.View;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.ListWindows.PlayersList
{
	public interface IPlayersListWindowController : IListWindowController<pPlayer>
	{
		/// <summary>
		/// Occurs when window closed.
		/// </summary>
		event Action<WindowButtonType> Closed;

		/// <summary>
		/// Untyped, so callers must cast it.
		/// </summary>
		object PassedData {get;}
		/// <summary>
		/// Write-only. Sets the search input text.
		/// </summary>
		string SearchInputAnswer { set; }
		/// <summary>
		/// Sets the far player info.
		/// </summary>
		void SetFarPlayerInfosList(pPlayer[] farPlayerInfos);
	}
}
