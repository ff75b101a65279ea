/*
 * Toolbox contract that adds a call to deselect one given hotbar IToolButton.
 */
using Planet.View.Shared.ToolButton;

namespace Planet.Controller.Game.Toolbox
{
    public interface ICreativeToolboxController : IToolboxController
    {
        void DeselectHotbarButton(IToolButton button);
    }
}
