/*
 * Fills the creative inventory palette from the player inventory once, when the controller is
 * built, reusing the shared window behaviour of InventoryWindowController.
 */
using System.Collections.Generic;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums.View;
using Planet.Game.Toolbox.InventoryWindowView;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.View;
using Zenjector.Impl;
using Planet.Tools.Extensions;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.InventoryWindow.CreativeInventoryWindow
{
    public class CreativeInventoryWindowController : InventoryWindowController
    {
        private readonly IInventoryPlayer _inventory;

        private readonly IInventoryWindowView _view;

        public CreativeInventoryWindowController(IViewStack viewStack, 
            IInventoryWindowView view, 
            IInventoryPlayer inventory,
            IAdsToolsController adsToolsController) 
            : base(viewStack, view, adsToolsController)
        {
            _view = view;
            _inventory = inventory;

            InitializePalette();
        }

        public override void InitializePalette()
        {
            var index = 0;
            var itemStacks = new List<InventorySlot>();

            for (var i = 0; i < _inventory.MainInventory.Length; i++)
            {
                ItemStack itemStack = _inventory.MainInventory[i];
                // Empty stacks are skipped and index counts only the kept ones, so slot numbers
                // are packed rather than inventory positions: with stacks [A, empty, B] the
                // palette gets A as 0 and B as 1.
                if (itemStack.IsEmpty) 
                {
                    continue;
                }

                itemStacks.Add(new InventorySlot(index, itemStack));
                index++;
            }
            
            _view.InitializePalette(itemStacks);
        }
    }
}
