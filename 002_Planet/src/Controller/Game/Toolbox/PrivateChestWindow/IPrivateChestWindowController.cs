/*
 * Chest window contract that adds a parameterless Closed event and a slot-click event with the
 * same (ItemStack, int, bool, int) shape as ISurvivalToolboxController.
 */
using System;
using Planet.Controller.Game.Toolbox.ChestWindow;
using Planet.Model.Map.Item;

namespace Planet.Controller.Game.Toolbox.PrivateChestWindow
{
    public interface IPrivateChestWindowController : IChestWindowController
    {
        event Action Closed;
        event Action<ItemStack, int, bool, int> PrivateChestSlotClicked;
    }
}
