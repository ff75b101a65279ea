using Planet.Controller.Shared.Windows.ListWindow;
using Planet.Model.Map;
using Planet.Tools.Map;
using System;
using System.Collections.Generic;
using Planet.Enums.View;
using protocol;
using Vector2 = UnityEngine.Vector2;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.ListWindows.RentedChunksListWindow
{
	public interface IRentedChunksListWindowController : IListWindowController<pRentedChunk>
	{
		event Action ListUpdated;

		void EnableEditButton(bool state);

		/// <summary>
		/// Takes IChunk items although the list is typed on pRentedChunk.
		/// </summary>
		void SetRentedChunks(IList<IChunk> result);
	}
}
