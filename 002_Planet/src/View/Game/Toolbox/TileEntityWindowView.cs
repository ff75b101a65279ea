/*
 * Abstract palette window bound to a tile entity whose slots it shows, with a spinner while data
 * is awaited. The constructor asks the subclass for the tile entity and, when one is returned,
 * listens to its slot updates; palette presses also go to the subclass. Reset clears the display
 * through the subclass and shows the spinner. Update passes a received block entity to the tile
 * entity and hides the spinner. Initialize stores the maximum inventory size and defers
 * InitializeInterface to the next Background change.
 */
using Planet.Model.Entity.TileEntity;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.Shared.SpinnerView;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using Planet.Service.Localization;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox
{
    internal abstract class TileEntityWindowView : PaletteToolboxWindowView, ITileEntityWindowView
    {
        [Specify("SpinnerPanel/Background/Spinner", CreateIfMissing = true)]
        private readonly ISpinner _spinner;

        [Specify("SpinnerPanel")]
        private readonly UIPanel _spinnerPanel;

        protected TileEntityWindowView(TestableGameObject obj, IUIRootInheritor uiRoot, IHotbarView hotbarView, IToolButtonFactory toolButtonFactory, ILocalizationService localizationService,
                                       IItemStackFactory itemStackFactory)
            : base(obj, uiRoot, hotbarView, toolButtonFactory, localizationService)
        {
            Palette.ToolButtonPressed += PaletteOnToolButtonPressed;

            // CreateTileEntity runs inside this base constructor, before the subclass's own
            // constructor body, so overrides cannot rely on fields that body sets.
            TileEntity = CreateTileEntity(itemStackFactory);
            if (TileEntity != null)
            {
                TileEntity.SlotUpdated += TileEntityOnNotifyUpdateTileEntity;
            }
        }

        protected abstract void PaletteOnToolButtonPressed(IToolButton toolButton, float progress);

        protected abstract void Clear();

        protected abstract ITileEntity CreateTileEntity(IItemStackFactory itemStackFactory);

        /// <summary>
        /// Empty by default; subclasses override it to react to slot changes.
        /// </summary>
        protected virtual void TileEntityOnNotifyUpdateTileEntity(ItemStack itemStack, int slot)
        {
        }

        /// <summary>
        /// Unsubscribes from the tile entity so it stops calling into this view after release.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            Updated = null;
            TileEntitySlotClicked = null;

            if (TileEntity != null)
            {
                TileEntity.SlotUpdated -= TileEntityOnNotifyUpdateTileEntity;
            }

            return base.Release();
        }

        public event Action<ITileEntity, int, int, bool, int> TileEntitySlotClicked;
        public event Action Updated;

        protected int MaxInventorySize { get; private set; }

        public ITileEntity TileEntity { get; }

        protected void HideSpinner()
        {
            _spinnerPanel.enabled = false;
            _spinner.Stop();
        }

        public void Initialize(int maxInventorySize)
        {
            MaxInventorySize = maxInventorySize;
            Background.onChange += BackgroundOnChange;
        }

        protected abstract void InitializeInterface();

        public void Reset()
        {
            Clear();
            ShowSpinner();
        }

        /// <summary>
        /// Without a tile entity the data is ignored, but the spinner is still hidden.
        /// </summary>
        public virtual void Update(protocol.pBlockEntity blockEntity)
        {
            if (TileEntity != null)
            {
                TileEntity.Update(blockEntity);
            }

            HideSpinner();
        }

        private void ShowSpinner()
        {
            _spinnerPanel.enabled = true;
            _spinner.Start();
        }

        public override void Close()
        {
            HideSpinner();
            base.Close();
        }

        protected void OnTileEntitySlotClicked(ITileEntity tileEntity, int index, int count, bool toPlayerInventory, int targetSlot)
        {
            TileEntitySlotClicked?.Invoke(tileEntity, index, count, toPlayerInventory, targetSlot);
        }

        protected void OnUpdated()
        {
            Updated?.Invoke();
        }

        private void BackgroundOnChange()
        {
            // Setting onChange to null removes every handler, so InitializeInterface runs once per
            // Initialize call.
            Background.onChange = null;
            InitializeInterface();
        }
    }
}
