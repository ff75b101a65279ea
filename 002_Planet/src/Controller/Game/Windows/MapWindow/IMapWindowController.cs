using Planet.Tools.Map;
using protocol;
using Vector3 = UnityEngine.Vector3;
using System;
using Planet.Enums;
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.MapWindow
{
	/// <summary>
	/// Map window controller. Server protocol objects such as pPlayer and pRoom are passed straight
	/// in.
	/// </summary>
	public interface IMapWindowController : IViewController
	{
		event Action<WindowButtonType, Vector2i?> Closed;

		void Show(Vector2i position, string teleportButtonText, MapType mapType);
	}
}
