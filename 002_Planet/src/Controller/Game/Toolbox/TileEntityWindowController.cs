/*
 * Abstract base for windows that show a tile entity's slots beside the player's main inventory.
 * The constructor wires the view's slot-click and update events and sizes the view from the
 * player's inventory capacity. Subclasses supply UpdateView, which both Update and the view's
 * Updated event call. A slot click becomes an event that carries the tile entity's chunk and block
 * positions, and closing raises Closed with the same positions, read from the view.
 */
using Planet.Controller.Entity;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Inventory;
using Planet.Controller.Shared.AdsTools;
using Planet.Model.Entity.TileEntity;
using Planet.Model.Map.Item;
using Planet.Tools.Map;
using Planet.View;
using Planet.View.Game.Toolbox;
using protocol;
using System;
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox
{
    public abstract class TileEntityWindowController : ToolboxWindowController, ITileEntityWindowController
    {
        private readonly ITileEntityWindowView _view;
        protected readonly IPlayerInventoryController PlayerInventoryController;

        protected IPlayerController PlayerController { get; }

        protected TileEntityWindowController(ITileEntityWindowView view, IViewStack viewStack,
            IPlayerController playerController, IAdsToolsController adsToolsController) : base(view, viewStack, adsToolsController)
        {
            _view = view;
            PlayerController = playerController;
            view.TileEntitySlotClicked += ViewOnTileEntitySlotClicked;
            _view.Updated += UpdateView;
            PlayerInventoryController = PlayerController.InventoryController;
            _view.Initialize(PlayerInventoryController.Inventory.MaxInventorySize);
        }

        public event Action<Vector2i, Vector3i> Closed;
        public event Action<Vector2i, Vector3i, ItemStack, int, bool, int> TileEntitySlotClicked;

        /// <summary>
        /// Dropping the subscribers means owners that wired Closed and TileEntitySlotClicked stop
        /// receiving them after release.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            Closed = null;
            TileEntitySlotClicked = null;
            
            return base.Release();
        }

        public void Show()
        {
            _view.Reset();
            ShowView();
        }

        /// <summary>
        /// Pushes new block data to the view only when some is given, and refreshes through the
        /// subclass in both cases.
        /// </summary>
        public void Update(pBlockEntity blockEntity = null)
        {
            if (blockEntity != null)
            {
                _view.Update(blockEntity);
            }

            UpdateView();
        }

        protected virtual void ViewOnTileEntitySlotClicked(ITileEntity tileEntity, int index, int count, bool toPlayerInventory, int targetSlot)
        {
            // The source slot is in the tile entity when moving items to the player inventory and
            // in the player's main inventory otherwise; an empty stack raises no event.
            var itemStack = GetClickedSlotItemStack(toPlayerInventory ? tileEntity[index] : PlayerInventoryController.Inventory.MainInventory[index], count);

            if (itemStack.IsEmpty)
                return;

            TileEntitySlotClicked?.Invoke(tileEntity.ChunkPosition, tileEntity.BlockPosition, itemStack, index, toPlayerInventory, targetSlot);
        }

        protected ItemStack GetClickedSlotItemStack(ItemStack itemStack, int count)
        {
            if (itemStack.IsEmpty)
                return ItemStack.Empty;

            itemStack = itemStack.Clone();

            // The count is cast to byte, so values above 255 wrap around, for example 300 becomes
            // 44.
            itemStack.SetStackSize((byte)count);

            return itemStack;
        }

        protected override void OnClosed()
        {
            // Positions come from the tile entity the view currently holds.
            Closed?.Invoke(_view.TileEntity.ChunkPosition, _view.TileEntity.BlockPosition);
        }

        protected abstract void UpdateView();
    }
}
