/*
 * Creative-mode toolbox that passes every dependency straight to the shared toolbox base and adds
 * only a way to deselect one hotbar button.
 */
using Planet.Controller.Game.Toolbox.Hotbar;
using Planet.Controller.Game.Toolbox.InventoryWindow;
using Planet.Controller.Game.Toolbox.SignWindow;
using Planet.View.Game.Toolbox;
using Planet.View.Shared.ToolButton;
using Zenject;

namespace Planet.Controller.Game.Toolbox
{
    internal class CreativeToolboxController : ToolboxController, ICreativeToolboxController
    {
        public CreativeToolboxController(IToolboxView view, IHotbarController hotbarController,
            IInventoryWindowController inventoryWindowController, IDelayedStartLauncher delayedStartLauncher,
            LazyInject<ISignWindowController> signWindowController)
            : base(view, hotbarController, inventoryWindowController, delayedStartLauncher, signWindowController)
        {
        }

        /// <summary>
        /// Deselects through the hotbar controller held by the base class; the inventory window's
        /// own selection is not touched here.
        /// </summary>
        public void DeselectHotbarButton(IToolButton button)
        {
            HotbarController.DeselectButton(button);
        }
    }
}
