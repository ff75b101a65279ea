/*
 * Toolbox window base that adds click and long-press events for tool buttons.
 */
using System;
using Planet.View.Shared.ToolButton;

namespace Planet.View.Game.Toolbox
{
   public interface IPaletteToolboxWindowViewBase : IToolboxViewBase
   {
      event Action<IToolButton> ToolButtonClicked;
      event Action<IToolButton> ToolButtonLongPressed;
   }
}
