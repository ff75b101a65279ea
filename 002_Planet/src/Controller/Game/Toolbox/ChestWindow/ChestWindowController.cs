/*
 * Chest window controller that reuses the shared tile entity window logic. It only defines how the
 * player's side of the view is refreshed.
 */
using Planet.Controller.Entity;
using Planet.Controller.Shared.AdsTools;
using Planet.View;
using Planet.View.Game.Toolbox.ChestWindow;
using Planet.View.Game.Toolbox.CraftWindow;

namespace Planet.Controller.Game.Toolbox.ChestWindow
{
    public class ChestWindowController : TileEntityWindowController, IChestWindowController
    {
        private readonly IChestWindowView _view;

        public ChestWindowController(IChestWindowView view, IViewStack viewStack, IPlayerController playerController, IAdsToolsController adsToolsController)
            : base(view, viewStack, playerController, adsToolsController)
        {
            _view = view;
        }

        /// <summary>
        /// Hands the whole main inventory to the view as the player side, empty slots included,
        /// with no filtering by item kind.
        /// </summary>
        protected override void UpdateView()
        {
            _view.Refresh(PlayerController.InventoryController.Inventory.MainInventory, TwoSidedTileEntityInventoryType.Player);
        }
    }
}
