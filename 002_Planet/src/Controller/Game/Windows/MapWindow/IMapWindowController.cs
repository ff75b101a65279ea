/*
 * Map window contract: shown at a chunk position with teleport button text and a map type, closing
 * with the pressed button and an optional chunk.
 */
using Planet.Tools.Map;
using protocol;
using Vector3 = UnityEngine.Vector3;
using System;
using Planet.Enums;
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.MapWindow
{
	public interface IMapWindowController : IViewController
	{
		event Action<WindowButtonType, Vector2i?> Closed;

		void Show(Vector2i position, string teleportButtonText, MapType mapType);
	}
}
