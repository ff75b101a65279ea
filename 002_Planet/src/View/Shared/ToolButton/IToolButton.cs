using Planet.Enums;
using UnityEngine;

namespace Planet.View.Shared.ToolButton
{
	public interface IToolButton : protocol.BWF.Interface.IToolButton
	{
		/// <summary>
		/// new hides the base Parent with the narrower IToolButton type.
		/// </summary>
		new IToolButton Parent { get; }
		GameObject gameObject { get; }
		Transform transform { get; }
		/// <summary>
		/// Sets the selection.
		/// </summary>
		void SetSelection(bool state);

		/// <summary>
		/// locKey is optional and null by default.
		/// </summary>
		void Set(Sprite sprite, string text, string locKey = null);
		
		/// <summary>
		/// Sets the sprite name.
		/// </summary>
		void SetType(ToolButtonType type);
	}
}
