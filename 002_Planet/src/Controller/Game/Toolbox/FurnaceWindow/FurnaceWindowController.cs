/*
 * Drives the furnace window: it fills the view's fuel and source lists from the player's main
 * inventory and updates a result preview whenever the view reports a slot change. The recipes
 * service answers every item question (is it a source, is it fuel, what does it smelt into, what
 * is its description). UpdateView, an override of the base tile-entity window controller, reads
 * the inventory through PlayerInventoryController. Release hands the recipes service back to the
 * caller together with the base's releasables.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums.View;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.View;
using Planet.View.Game.Toolbox.FurnaceWindow;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.FurnaceWindow
{
    public class FurnaceWindowController : TileEntityWindowController, IFurnaceWindowController
    {
        private readonly IFurnaceWindowView _view;

        private IFurnaceRecipesService _furnaceRecipesService;

        public FurnaceWindowController(
            IFurnaceWindowView view, 
            IViewStack viewStack, 
            IPlayerController playerController,
            IFurnaceRecipesService furnaceRecipesService, 
            IAdsToolsController adsToolsController)
            : base(view, viewStack, playerController, adsToolsController)
        {
            _view = view;
            _furnaceRecipesService = furnaceRecipesService;

            _view.NotifySlotUpdated += ViewOnNotifySlotUpdated;
        }

        public override IList<IReleasable> Release()
        {
            var releasables = base.Release();
            // The service is appended to the base list so whoever releases this controller also
            // releases it; the field is cleared afterwards.
            releasables.Add(_furnaceRecipesService);
            _furnaceRecipesService = null;

            return releasables;
        }

        private void ViewOnNotifySlotUpdated(ItemStack itemStack, FurnaceButtonType slot)
        {
            // An empty stack in any slot, fuel included, clears the preview and turns its flag
            // off.
            if (itemStack.IsEmpty)
            {
                _view.SetPreviewResult(ItemStack.Empty, string.Empty, false);
            }
            else
            {
                // A source shows what it would smelt into, with the flag set; the result slot
                // shows its own stack and the description looked up by item id, with the flag off;
                // fuel leaves the preview as it is; any other slot value throws.
                switch (slot)
                {
                    case FurnaceButtonType.Source:
                        var craftRecipe = _furnaceRecipesService.GetSmeltingRecipe(itemStack);
                        _view.SetPreviewResult(craftRecipe.CraftingResult, craftRecipe.Description, true);
                        break;
                    case FurnaceButtonType.Result:
                        _view.SetPreviewResult(itemStack, _furnaceRecipesService.GetDescriptionRecipe(itemStack.Item.Id), false);
                        break;
                    case FurnaceButtonType.Fuel:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("slot");
                }
            }
        }

        protected override void UpdateView()
        {
            var sources = new List<InventorySlot>();
            var fuels = new List<InventorySlot>();

            for (var index = 0; index < PlayerInventoryController.Inventory.MainInventory.Length; index++)
            {
                var itemStack = PlayerInventoryController.Inventory.MainInventory[index];
                // The two checks are independent, so a stack that is both a source and a fuel
                // lands in both lists; each InventorySlot keeps the stack's main-inventory index,
                // e.g. a fuel at index 7 is reported as slot 7.
                if (_furnaceRecipesService.ItemIsSource(itemStack))
                {
                    sources.Add(new InventorySlot(index, itemStack));
                }
                if (_furnaceRecipesService.ItemIsFuel(itemStack))
                {
                    fuels.Add(new InventorySlot(index, itemStack));
                }
            }

            _view.Refresh(fuels, sources);
        }
    }
}
