using UnityEngine;
using Planet.Service;
using Zenjector.Interface;

namespace Planet.Controller.Game.DebugPanel
{
	/// <summary>
	/// Debug info panel. SetAnchor places its table at the given transform.
	/// </summary>
	public interface IDebugPanelController : IViewController, IReleasable
	{
		/// <summary>
		/// Sets the position of info table to "handTransform"
		/// </summary>
		void SetAnchor(Transform transform);
	}
}
