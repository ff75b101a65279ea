/*
 * List window over protocol rented-chunk records, shown relative to a reference chunk; Closed
 * reports an action type, chunk positions, an int, a long and a string.
 */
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
	public interface IRentedChunksListWindowController : IListWindowController<pRentedChunk>, IInteractableViewController
	{
		event Action<RentedChunksListWindowActionType, List<Vector2i>, int, long, string> Closed;

		void Show(Vector2i referencePoint);
	}
}
