/*
 * Adds icon control to a tool button: hide or show the icon, or set its sprite by name.
 */
using Planet.View.Game.Shared;

namespace Planet.View.Shared.ToolButton
{
	public interface IIconToolButton : IToolButton
	{
		void HideIcon();
		void SetIconSprite(string sprite);
		void ShowIcon();
	}
}
