/*
 * Extends the survival inventory window contract with nothing but a read-only CraftButton
 * transform.
 */
using Planet.Controller.Game.Toolbox.SurvivalInventoryWindow.SurvivalInventoryWindow;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.InventoryWindow.TutorialInventoryWindow
{
    public interface ITutorialInventoryWindowController : ISurvivalInventoryWindowController
    {
        ITransform CraftButton { get; }

    }
}
