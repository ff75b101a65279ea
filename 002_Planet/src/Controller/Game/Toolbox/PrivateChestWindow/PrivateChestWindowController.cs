/*
 * Runs the private chest window on top of the shared chest window: it refreshes the view with the
 * player's private chest inventory and turns the view's slot clicks into a PrivateChestSlotClicked
 * event for others to act on. It also raises Closed from its OnClosed override, and clears both
 * its events on release.
 */
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Controller.Game.Toolbox.ChestWindow;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums.View;
using Planet.Model.Map.Item;
using Planet.View;
using Planet.View.Game.Toolbox.ChestWindow;
using Planet.Tools.Extensions;
using Planet.View.Game.Toolbox.PrivateChestWindow;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.PrivateChestWindow
{
    public class PrivateChestWindowController : ChestWindowController, IPrivateChestWindowController
    {
        private readonly IPrivateChestWindowView _view;
        
        public event System.Action Closed;

        public event System.Action<ItemStack, int, bool, int> PrivateChestSlotClicked;

        public PrivateChestWindowController(IPrivateChestWindowView view, IViewStack viewStack, IPlayerController playerController, IAdsToolsController adsToolsController) 
            : base(view, viewStack, playerController, adsToolsController)
        {
            _view = view;
            _view.TileEntitySlotClicked += ViewOnTileEntitySlotClicked;
        }

        public override IList<IReleasable> Release()
        {
            Closed = null;
            PrivateChestSlotClicked = null;

            return base.Release();
        }

        public override void ShowView(bool nonStackable)
        {
            base.ShowView(nonStackable);
            // The view is refreshed on every show so it reflects the private chest's current
            // contents.
            UpdateView();
        }

        private void ViewOnTileEntitySlotClicked(ItemStack itemStack, int index, int count,  bool toPlayerInventory, int targetSlot)
        {
            // When moving to the player inventory the clicked chest stack is used, otherwise the
            // player's main-inventory stack at index; either is passed with count to
            // GetClickedSlotItemStack, and an empty result raises nothing.
            ItemStack clickedSlotItemStack = GetClickedSlotItemStack(toPlayerInventory ? itemStack : PlayerInventoryController.Inventory.MainInventory[index], count);
            
            if (clickedSlotItemStack.IsEmpty) 
            {
                return;
            }
            PrivateChestSlotClicked?.Invoke(clickedSlotItemStack, index, toPlayerInventory, targetSlot);
        }

        protected override void OnClosed()
        {
            Closed?.Invoke();
        }

        protected override void UpdateView()
        {
            base.UpdateView();
            // The base refresh runs first, then the internal side is filled from the private chest
            // inventory.
            _view.Refresh(PlayerController.InventoryController.Inventory.PrivateChestInventory, TwoSidedTileEntityInventoryType.Internal);
        }
    }
}
