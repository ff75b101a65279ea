/*
 * Shows the inventory as a palette of tool buttons inside a toolbox window and sizes that palette
 * to fit the window. InitializePalette stores the slot list and refreshes the palette. The first
 * background change adds the buttons and computes a cell size and column count from the space left
 * inside the background. The first Show also resets the palette position once. The slot list must
 * be given before the background changes, because the layout step reads it.
 */
using System.Collections.Generic;
using Planet.Model.Inventory;
using Planet.Service.Localization;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.Game.Toolbox;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;

using MathU = UnityEngine.Mathf;

namespace Planet.Game.Toolbox.InventoryWindowView
{
    internal class InventoryWindowView : PaletteToolboxWindowView, IInventoryWindowView
    {
        #region Fields

        /// <summary>
        /// Set by the first Show so the palette position is reset only on that first Show.
        /// </summary>
        private  bool                    _initialized;
        private IList<InventorySlot> _items;

        /// <summary>
        /// Defaults to false here and is passed unchanged to AddToolButtonsToPalette when the
        /// layout is computed.
        /// </summary>
        protected bool ChangeableInventorySlots;
        #endregion

        #region Constructors

        public InventoryWindowView([Zenjector.Module.Resource("Prefabs/View/Game/Toolbox/InventoryWindow",
                                      ScenePath = "UIRoot/Game/Toolbox")]
                                   TestableGameObject obj,
                                   IUIRootInheritor   uiRoot,
                                   IHotbarView        hotbarView,
                                   IToolButtonFactory toolButtonFactory,
                                   ILocalizationService localizationService)
            :
                base(obj, uiRoot, hotbarView, toolButtonFactory, localizationService)
        {
            // The layout is deferred until the background reports a change, so sizes are read from
            // the background rather than fixed in the constructor.
            Background.onChange += BackgroundOnChange;
        }

        #endregion

        #region Interface implementations

        public void InitializePalette(IList<InventorySlot> inventorySlots)
        {
            // Kept for CalculateSize, which adds the tool buttons from this same list later.
            _items = inventorySlots;
            Palette.Refresh(_items);
        }

        public void ResetPosition()
        {
            Palette.ResetPosition();
        }

        public override void Show()
        {
            // Later calls skip the reset, so a palette the user has moved keeps its position
            // across hide and show.
            if (!_initialized)
            {
                _initialized = true;
                Palette.ResetPosition();
            }

            base.Show();
        }

        #endregion

        #region Implementation

        #region IListener

        protected virtual void BackgroundOnChange()
        {
            // Unsubscribes before laying out, so the buttons are added and the size computed only
            // once.
            Background.onChange -= BackgroundOnChange;
            CalculateSize();
        }

        #endregion

        protected override void UpdateLocalization()
        {
            Label.text = Enums.LangResources.Game.Inventory;
        }

        private void CalculateSize()
        {
            AddToolButtonsToPalette(_items, ChangeableInventorySlots);

            // Space taken at the top: strip height plus the magnitude of its top offset.
            int topStripHeight = TopStrip.height + MathU.Abs(TopStrip.topAnchor.absolute);
            // Inner height minus the top strip, minus the palette's vertical insets; the top
            // offset is negated and the bottom offset added.
            int paletteHeight = BackgroundInner.height - topStripHeight -
                                (-Palette.Panel.topAnchor.absolute + Palette.Panel.bottomAnchor.absolute);
            // Inner width minus the magnitudes of the palette's left and right offsets.
            int paletteWidth = BackgroundInner.width - (MathU.Abs(Palette.Panel.leftAnchor.absolute) +
                                                        MathU.Abs(Palette.Panel.rightAnchor.absolute));
            Vector2 availableSize = new Vector2(paletteWidth, paletteHeight);
            
            // x * y          = n
            // (x / a) * a    = n
            // x / c          = a
            // c               - cell side
            float squareArea = MathU.Sqrt(availableSize.x * availableSize.y / Palette.ItemsCount);
                
            #region x / a or x / c

            int itemsInRow;

            // The square side that would tile the area with ItemsCount cells is used only if it
            // beats the current cell size. For example, 600x400 with 24 items gives
            // sqrt(240000/24)=100; with CellSize 80 the cell grows to 100 and a row holds
            // floor(600/100)=6; with CellSize 120 the size stays and a row holds floor(600/120)=5.
            if (squareArea > Palette.CellSize)
            {
                // (x / c = a), x - palette width, c - cell square side, a - number of items in a row
                itemsInRow = MathU.FloorToInt(availableSize.x / squareArea);
                Palette.CellSize = squareArea;
            }
            else
            {
                itemsInRow = MathU.FloorToInt(availableSize.x / Palette.CellSize);
            }

            #endregion

            // The column count is passed to the palette only after CellSize has been settled.
            Palette.Initialize(itemsInRow);
        }

        #endregion
    }
}
