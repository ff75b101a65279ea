/*
 * Drives the survival inventory window: the palette maps every main-inventory slot, empty ones
 * included, to its own index, and is built when the controller is created and again each time the
 * window is shown, while single slots are updated as the player inventory reports changes. Window
 * button clicks are re-raised as ButtonClicked, and the armor and status effects buttons can be
 * switched on or off from outside.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Game.Toolbox.InventoryWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums.View;
using Planet.Game.Toolbox.InventoryWindowView;
using Planet.Model.Inventory;
using Planet.View;
using Planet.View.Game.Toolbox.SurvivalInventoryWindowView;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.SurvivalInventoryWindow.SurvivalInventoryWindow
{
    public class SurvivalInventoryWindowController : InventoryWindowController, ISurvivalInventoryWindowController
    {
        private readonly IInventoryPlayer _inventory;
        private readonly ISurvivalInventoryWindowView _view;
        
        public SurvivalInventoryWindowController(IViewStack viewStack, ISurvivalInventoryWindowView view, IInventoryPlayer inventory, IAdsToolsController adsToolsController) 
            : base(viewStack, view, adsToolsController)
        {
            view.ButtonClicked += ViewOnButtonClicked;
            _view = view;
            _inventory = inventory;
            _inventory.InventorySlotChanged += InventoryOnInventorySlotChanged;
            InitializePalette();
        }

        public event Action<SurvivalInventoryWindowButtonType> ButtonClicked;

        public override void ShowView(bool nonStackable)
        {
            base.ShowView(nonStackable);
            // The whole palette is rebuilt after the base shows the window, on top of the per-slot
            // updates.
            InitializePalette();
        }

        public override void InitializePalette()
        {
            var itemStacks = new InventorySlot[_inventory.MainInventory.Length];

            for (var i = 0; i < itemStacks.Length; i++)
            {
                // Unlike the creative palette, empty stacks are kept, so palette position i
                // matches inventory slot i.
                itemStacks[i] = new InventorySlot(i, _inventory.MainInventory[i]);
            }
            
            _view.InitializePalette(itemStacks);
        }

        public override IList<IReleasable> Release()
        {
            // Unsubscribing stops the inventory from calling this controller after release.
            _inventory.InventorySlotChanged -= InventoryOnInventorySlotChanged;
            return base.Release();
        }

        public void SelectSlot(int slot)
        {
            _view.SelectSlot(slot);
        }

        public void SetArmorButtonState(bool value)
        {
            _view.EnableArmorButton(value);
        }

        public void SetStatusEffectsButtonState(bool value)
        {
            _view.EnableStatusEffectsButton(value);
        }

        private void InventoryOnInventorySlotChanged(int slot, Model.Map.Item.ItemStack itemStack)
        {
            // Changes at slots from MaxInventorySize upward are not shown in this window, e.g. if
            // MaxInventorySize is 36, slot 36 is ignored.
            if (slot >= _inventory.MaxInventorySize)
            {
                return;
            }
            
            _view.UpdateInventorySlot(itemStack, slot);
        }

        private void ViewOnButtonClicked(SurvivalInventoryWindowButtonType buttonType)
        {
            OnButtonClicked(buttonType);
        }

        private void OnButtonClicked(SurvivalInventoryWindowButtonType buttonType)
        {
            var handler = ButtonClicked;

            if (handler != null)
            {
                handler(buttonType);
            }
        }
    }
}
