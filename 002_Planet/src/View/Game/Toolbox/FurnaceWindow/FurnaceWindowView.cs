/*
 * Furnace window with three slot buttons (source, fuel and result) beside a palette of the
 * player's items. Presses on the palette move items into whichever of source or fuel is selected.
 * Changes in the furnace entity's slots come back through TileEntityOnNotifyUpdateTileEntity,
 * which refreshes the buttons and raises NotifySlotUpdated so that a listener can answer with
 * SetPreviewResult. Each time-controller tick rescales the fire and arrow shutters from the
 * entity's two burning processes, but only after InitializeInterface has laid out the window and
 * set _isInitialized. Release removes the tick subscription and hands the slot buttons back for
 * release.
 */
using Planet.Enums.View;
using Planet.Model.Entity.TileEntity;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.Service.Localization;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.FurnaceWindow
{
    internal class FurnaceWindowView : TileEntityWindowView, IFurnaceWindowView
    {
        /// <summary>
        /// Captured in the constructor before any tick changes the shutters. Ticks scale relative
        /// to these values and restore them when a process is idle.
        /// </summary>
        private Vector2 _initialFireScale;
        private Vector2 _initialProgressArrowScale;
        /// <summary>
        /// Set at the end of InitializeInterface, and ticks are ignored until then.
        /// </summary>
        private bool _isInitialized;

        #region component fields
        [Specify("BackgroundInner/RightSection/Description/Label")] private UILabel _description;
        [Specify("BackgroundInner/RightSection/FurnaceSlots/FireIcon/Shutter")] private UISprite _fireShutter;
        [Specify("BackgroundInner/RightSection/FurnaceSlots")] private UISprite _furnaceSlots;
        [Specify("BackgroundInner/RightSection/FurnaceSlots/ProgressArrow/Shutter")] private UISprite _progressArrowShutter;
        [Specify("BackgroundInner/RightSection")] private UISprite _rightSection;
        #endregion

        #region dependency
        private readonly IToolButton _fuel;
        private readonly IToolButton _result;
        private readonly IToolButton _source;

        private readonly IToolsService _toolsService;
        #endregion

        /// <summary>
        /// Casts the base entity, which CreateTileEntity makes a FurnaceTileEntity. An entity of
        /// another type makes the cast throw, while a null entity yields null, which the tick
        /// handler checks for.
        /// </summary>
        private IFurnaceTileEntity _furnaceTileEntity
        {
            get { return (IFurnaceTileEntity) TileEntity; }
        }

        public FurnaceWindowView(
            [Resource("Prefabs/View/Game/Toolbox/FurnaceWindow", ScenePath = "UIRoot/Game/Toolbox")]TestableGameObject obj,
            IUIRootInheritor uiRoot, IHotbarView hotbarView, IToolButtonFactory toolButtonFactory, 
            IToolsService toolsService, ILocalizationService localizationService, IItemStackFactory itemStackFactory)
            : base(obj, uiRoot, hotbarView, toolButtonFactory, localizationService, itemStackFactory)
        {
            _toolsService = toolsService;
            // Indices 0, 1 and 2 match the entity's source, fuel and result slots as
            // TileEntityOnNotifyUpdateTileEntity maps them.
            _source = toolButtonFactory.CreateToolButton<IToolButton>(new UnityTransform(_furnaceSlots.gameObject), 0.ToString("0000"), 0);
            _fuel = toolButtonFactory.CreateToolButton<IToolButton>(new UnityTransform(_furnaceSlots.gameObject), 1.ToString("0000"), 1);
            _result = toolButtonFactory.CreateToolButton<IToolButton>(new UnityTransform(_furnaceSlots.gameObject), 2.ToString("0000"), 2);

            _fuel.Clicked += _ => ToolButtonOnClicked(_fuel, FurnaceButtonType.Fuel);
            _source.Clicked += _ => ToolButtonOnClicked(_source, FurnaceButtonType.Source);
            _result.Clicked += _ => ToolButtonOnClicked(_result, FurnaceButtonType.Result);

            _initialFireScale = _fireShutter.GetVector2Scale();
            _initialProgressArrowScale = _progressArrowShutter.GetVector2Scale();

            // Unsubscribed in Release; otherwise the time controller would keep calling this
            // handler on a released window.
            _toolsService.TimeController.Tick += TimeControllerOnTick;
        }

        public event Action<ItemStack, FurnaceButtonType> NotifySlotUpdated;

        public void Refresh(List<InventorySlot> fuelContents, List<InventorySlot> sourceContents)
        {
            // The palette lists the source candidates while the source button is selected and the
            // fuel candidates otherwise.
            Palette.Refresh(_source.Selected ? sourceContents : fuelContents);
        }

        public void SetPreviewResult(ItemStack result, string description, bool preview)
        {
            if (!result.IsEmpty)
            {
                // A preview shows the item with a stack size of 0 at 0.33 instead of its real size
                // at 1. An empty result leaves the button untouched, but the description is still
                // updated.
                _result.Reinitialize(result, preview ? (byte)0 : result.StackSize, preview ? 0.33f : 1);
            }
            _description.text = description;
        }

        public override IList<IReleasable> Release()
        {
            var list = base.Release();
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
            // Drops all subscribers, so the released window raises no further slot notifications.
            NotifySlotUpdated = null;
            // The slot buttons join the base's releasables, so the caller frees them together with
            // the rest.
            list.Add(_fuel);
            list.Add(_source);
            list.Add(_result);
            return list;
        }

        private void TimeControllerOnTick()
        {
            // Skips ticks before layout, while the component is disabled, and when there is no
            // entity.
            if (!_isInitialized || !enabled || _furnaceTileEntity == null)
            {
                return;
            }
            if (_furnaceTileEntity.FuelBurningProcess.IsActive)
            {
                var timePassed = _toolsService.TimeController.Ticks - _furnaceTileEntity.FuelBurningProcess.StartProcessTime;
                var fullProcessTime = _furnaceTileEntity.FuelBurningProcess.FullProcessTime;
                // Progress is the remaining fraction. With a FullProcessTime of 200 and 50 ticks
                // passed it is 0.75, so the fire shutter's height becomes 0.25 of its initial
                // height and grows as burning goes on.
                var progress = (float)(fullProcessTime - timePassed) / fullProcessTime;
                _fireShutter.SetVector2Scale(_initialFireScale.x, _initialFireScale.y - _initialFireScale.y * progress);
            }
            else
            {
                // An idle process resets the shutter to its captured full scale.
                _fireShutter.SetVector2Scale(_initialFireScale);
            }
            if (_furnaceTileEntity.ItemBurningProcess.IsActive)
            {
                var timePassed = _toolsService.TimeController.Ticks - _furnaceTileEntity.ItemBurningProcess.StartProcessTime;
                var fullProcessTime = _furnaceTileEntity.ItemBurningProcess.FullProcessTime;
                var progress = (float)(fullProcessTime - timePassed) / fullProcessTime;
                // Here the arrow shutter's width is the remaining fraction itself: 0.75 of the
                // initial width in the same example, shrinking toward zero as the item finishes.
                _progressArrowShutter.SetVector2Scale(_initialProgressArrowScale.x * progress, _initialProgressArrowScale.y);
            }
            else
            {
                _progressArrowShutter.SetVector2Scale(_initialProgressArrowScale);
            }
        }

        protected override void Clear()
        {
            // Clears only the three furnace buttons and leaves the palette as it is.
            _source.Clear();
            _fuel.Clear();
            _result.Clear();
        }

        protected override void InitializeInterface()
        {
            // Builds the palette buttons first, so Palette.ItemsCount is known for the cell-size
            // calculation below.
            AddToolButtonsToPalette(new InventorySlot[MaxInventorySize], true);
            var backgroundScale = BackgroundInner.GetVector2Scale();
            var topStripScale = TopStrip.GetVector2WithAnchorsScale().y;
            backgroundScale.y -= topStripScale;
            float rightSectionSize = _rightSection.width + 3 * Tools.Tools.SmallMargin;
            var paletteWidth = backgroundScale.x - (rightSectionSize + Tools.Tools.SmallMargin);
            var paletteSizeVector = new Vector2(paletteWidth, backgroundScale.y);
            // Side of a square cell if the items filled the palette area exactly: 300 by 200 with
            // 36 items gives about 40.8. This can only enlarge CellSize, never shrink it.
            var cellSize = Mathf.Sqrt(paletteSizeVector.x * paletteSizeVector.y / Palette.ItemsCount);
            if (cellSize > Palette.CellSize)
            {
                Palette.CellSize = cellSize;
            }
            // With a width of 300 and cells of 40.8, this gives 7 columns.
            var itemsColumns = Mathf.FloorToInt(paletteSizeVector.x / Palette.CellSize);
            if (itemsColumns < 1)
            {
                // No whole column fits, so the right section is scaled down to leave room for one
                // cell, three margins and the scroll bar, and the columns are counted again.
                var scale = (backgroundScale.x - Palette.CellSize - 3 * Tools.Tools.SmallMargin - Palette.ScrollBarsXScale) / rightSectionSize;
                rightSectionSize *= scale;
                paletteWidth = backgroundScale.x - (rightSectionSize + Tools.Tools.SmallMargin);
                itemsColumns = Mathf.FloorToInt(paletteWidth / Palette.CellSize);
            }
            Palette.Initialize(itemsColumns);
            Palette.ResetPosition();
            var furnaceSlotsScale = _furnaceSlots.GetVector2Scale();
            var iconScale = _source.Scale;
            // Source goes to the upper left of the slot panel, fuel to the lower left and result
            // to the middle of the right edge, each inset by the margins.
            var x = (-furnaceSlotsScale.x + iconScale.x) * 0.5f + Tools.Tools.BigMargin;
            var y = (furnaceSlotsScale.y - iconScale.x) * 0.5f - Tools.Tools.SmallMargin;
            _source.SetLocalPosition(x, y);
            iconScale = _fuel.Scale;
            x = (-furnaceSlotsScale.x + iconScale.x) * 0.5f + Tools.Tools.BigMargin;
            y = (-furnaceSlotsScale.y + iconScale.x) * 0.5f + Tools.Tools.SmallMargin;
            _fuel.SetLocalPosition(x, y);
            iconScale = _result.Scale;
            x = (furnaceSlotsScale.x - iconScale.x) * 0.5f - Tools.Tools.BigMargin;
            _result.SetLocalPosition(x, 0);
            // Selects the source button by default, before ticks are enabled.
            ToolButtonOnClicked(_source, FurnaceButtonType.Source);
            _isInitialized = true;
        }

        protected override void PaletteOnToolButtonPressed(IToolButton toolButton, float progress)
        {
            // Palette items go to slot 0 when source is selected and to the fuel slot 1 otherwise.
            // A target slot that already holds a different item rejects the press.
            var slot = _source.Selected ? 0 : 1;
            if (!TileEntity[slot].IsEmpty && !TileEntity[slot].IsItemEqual(toolButton.ItemStack, true))
            {
                return;
            }
            // Moves the pressed fraction of the stack, rounded up: 64 items at progress 0.5 moves
            // 32, and progress 0 still moves 1.
            var amount = (byte)Mathf.CeilToInt(toolButton.ItemStack.StackSize * progress);
            if (amount == 0)
            {
                amount = 1;
            }
            OnTileEntitySlotClicked(TileEntity, toolButton.Index, amount, toPlayerInventory: false, targetSlot: _source.Selected ? 0 : 1);
        }

        protected override ITileEntity CreateTileEntity(IItemStackFactory itemStackFactory)
        {
            return new FurnaceTileEntity(itemStackFactory);
        }

        protected override void TileEntityOnNotifyUpdateTileEntity(ItemStack itemStack, int slot)
        {
            IToolButton toolButton;
            switch (slot)
            {
                case 0:
                    toolButton = _source;
                    break;
                case 1:
                    toolButton = _fuel;
                    break;
                case 2:
                    toolButton = _result;
                    break;
                default:
                    // A furnace has only slots 0 to 2, so any other index is treated as an error.
                    throw new InvalidOperationException();
            }
            if (!itemStack.IsEmpty)
            {
                toolButton.Reinitialize(itemStack, itemStack.StackSize, 1);
            }
            else
            {
                toolButton.Clear();
            }
            // A source change matters for the preview only while the result slot is empty. An
            // empty source clears the description and the preview; otherwise listeners receive the
            // source to preview.
            if (slot == 0 && _furnaceTileEntity[2].IsEmpty)
            {
                if (_furnaceTileEntity[0].IsEmpty)
                {
                    _description.text = string.Empty;
                    _result.Clear();
                }
                else
                {
                    OnNotifySlotUpdated(_furnaceTileEntity[0], FurnaceButtonType.Source);
                }
            }
            else if (slot == 2)
            {
                // When the result slot changes, listeners receive the result if it holds items,
                // and otherwise the source, so the preview can come back.
                if (_furnaceTileEntity[2].IsEmpty)
                {
                    OnNotifySlotUpdated(_furnaceTileEntity[0], FurnaceButtonType.Source);
                }
                else
                {
                    OnNotifySlotUpdated(_furnaceTileEntity[2], FurnaceButtonType.Result);
                }
            }
        }

        protected override void UpdateLocalization()
        {
            // Sets the title directly, without calling the base implementation.
            Label.text = Planet.Enums.LangResources.Survival.Furnace;
        }

        private void OnNotifySlotUpdated(ItemStack itemStack, FurnaceButtonType slot)
        {
            NotifySlotUpdated?.Invoke(itemStack, slot);
        }

        private void OnTileEntitySlotClicked(int index, int count)
        {
            // Moves items from the furnace back to the player's inventory, so no target slot is
            // given.
            OnTileEntitySlotClicked(_furnaceTileEntity, index, count, toPlayerInventory: true, targetSlot: -1);
        }

        private void RemoveAllSelections()
        {
            _fuel.Selected = false;
            _source.Selected = false;
        }

        private void ToolButtonOnClicked(IToolButton toolButton, FurnaceButtonType result)
        {
            if (result == FurnaceButtonType.Fuel || result == FurnaceButtonType.Source)
            {
                // A first click on source or fuel only selects it. Clicking it again while it
                // holds items moves its whole stack to the player, and selection then passes to
                // the clicked button.
                if (!toolButton.ItemStack.IsEmpty && toolButton.Selected)
                {
                    OnTileEntitySlotClicked(toolButton.Index, toolButton.ItemStack.StackSize);
                }
                RemoveAllSelections();
                toolButton.Selected = true;
            }
            else if (!_furnaceTileEntity.Result.IsEmpty)
            {
                // The result button is never selected; clicking it takes the whole result stack
                // when there is one.
                OnTileEntitySlotClicked(toolButton.Index, _furnaceTileEntity.Result.StackSize);
            }
            // Runs after every click, whether or not any items moved.
            OnUpdated();
        }
    }
}
