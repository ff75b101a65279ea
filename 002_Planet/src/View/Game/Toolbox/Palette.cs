/*
 * Shows inventory slots as a scrollable grid of tool buttons. SetToolButtonFactory must be called
 * before AddButtons, which creates one button per slot and subscribes to its click, press and long
 * press. These are forwarded as this class's events only while the scroll view has no momentum;
 * during a scroll the button's long press is reset instead. Press and long press are also dropped
 * for empty stacks. Initialize sets the column count and subscribes a one-shot handler that aligns
 * the grid once the scroll view's drag amount is set.
 */
#region Usings

using System;
using System.Collections.Generic;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

#endregion Usings

namespace Planet.View.Game.Toolbox
{
    internal class Palette : TestableComponent, IReleasable
    {
        [Specify("ScrollView/ItemsGrid")]
        private UIGrid _itemsGrid;
        [Specify("ScrollView")]
        private UIPanel _panel;
        [Specify("ScrollBar")]
        private UIScrollBar _scrollBar;
        [Specify("ScrollView")]
        private UIScrollViewAdv _scrollView;

        private readonly UnityTransform _itemsGridTransform;
        private readonly List<IToolButton> _toolButtons = new List<IToolButton>();

        /// <summary>
        /// Set only through SetToolButtonFactory, and null until then.
        /// </summary>
        private IToolButtonFactory _toolButtonFactory;

        public event Action<IToolButton> ToolButtonClicked;
        public event Action<IToolButton> ToolButtonLongPressed;
        public event Action<IToolButton, float> ToolButtonPressed;

        public float CellSize
        {
            get { return _itemsGrid.cellHeight; }
            set
            {
                // Cells are square, and each button is scaled one unit smaller than its cell, so
                // 80 gives 79 x 79.
                _itemsGrid.cellHeight = _itemsGrid.cellWidth = value;

                for (var i = 0; i < _toolButtons.Count; i++)
                {
                    _toolButtons[i].Scale = new Vector2(value - 1, value - 1);
                }
            }
        }

        public int ItemsCount
        {
            get { return _toolButtons.Count; }
        }

        public UIPanel Panel
        {
            get { return _panel; }
        }

        public float ScrollBarsXScale
        {
            get { return _scrollBar.backgroundWidget.width; }
        }

        public UIScrollViewAdv ScrollView
        {
            get { return _scrollView; }
        }

        public Palette(TestableGameObject obj) : base(obj)
        {
            _itemsGridTransform = new UnityTransform(_itemsGrid.gameObject);
        }

        /// <summary>
        /// Clears the events, hands the buttons to the caller for release, empties the list and
        /// destroys the game object, so the palette cannot be used afterwards.
        /// </summary>
        public IList<IReleasable> Release()
        {
            ToolButtonClicked = null;
            ToolButtonLongPressed = null;
            ToolButtonPressed = null;
            var list = new List<IReleasable>();
            list.AddRange(_toolButtons);
            _toolButtons.Clear();
            Obj.Destroy();

            return list;
        }

        private void ScrollViewOnDragAmountSet()
        {
            // Unsubscribes first so the alignment happens once per Initialize call.
            _scrollView.DragAmountSet -= ScrollViewOnDragAmountSet;
            // Puts the grid at the panel's clip-region x, then resets scrolling.
            _itemsGrid.transform.localPosition = new Vector3(Panel.baseClipRegion.x, 0, 0);
            ResetPosition();
        }

        private void ToolButtonOnClicked(IToolButton toolButton)
        {
            // A click that lands while the view is still moving is swallowed, and the button's
            // long press is reset.
            if (ScrollView.currentMomentum != Vector3.zero)
            {
                toolButton.ResetLongPress();
                return;
            }

            OnToolButtonClicked(toolButton);
        }

        private void ToolButtonOnLongPress(IToolButton toolButton)
        {
            if (ScrollView.currentMomentum != Vector3.zero)
            {
                toolButton.ResetLongPress();
                return;
            }

            if (toolButton.ItemStack.IsEmpty)
            {
                return;
            }

            OnToolButtonLongPressed(toolButton);
        }

        private void ToolButtonOnPressed(IToolButton toolButton, float progress)
        {
            if (ScrollView.currentMomentum != Vector3.zero)
            {
                toolButton.ResetLongPress();
                return;
            }

            // Progress under 0.1 is reported as 0, so 0.05 becomes 0 while 0.1 stays 0.1.
            if (progress < 0.1f)
            {
                progress = 0;
            }

            if (toolButton.ItemStack.IsEmpty)
            {
                return;
            }

            OnToolButtonPressed(toolButton, progress);
        }

        public void AddButtons(IList<InventorySlot> inventorySlots, bool changeableInventorySlots)
        {
            for (var i = 0; i < inventorySlots.Count; i++)
            {
                // Null entries become an empty slot with index i. Buttons are appended, so a
                // second call keeps the first set and its names restart at "0000".
                var slot = inventorySlots[i] ?? new InventorySlot(i);
                var toolButton = _toolButtonFactory.CreateToolButton<IToolButton>(_itemsGridTransform, $"{i.ToString("0000")}", slot, ScrollView, 0, 1f, changeableInventorySlots);
                _toolButtons.Add(toolButton);
                toolButton.Clicked += ToolButtonOnClicked;
                toolButton.LongPress += ToolButtonOnLongPress;
                toolButton.Pressed += ToolButtonOnPressed;
            }
        }

        /// <summary>
        /// Looks up by position in the button list. A position past the end returns null; negative
        /// positions are not checked.
        /// </summary>
        public IToolButton GetButtonBySlotIndex(int index)
        {
            if (index >= _toolButtons.Count)
            {
                return null;
            }

            return _toolButtons[index];
        }

        public void Initialize(int maxItemsPerLine)
        {
            _itemsGrid.maxPerLine = maxItemsPerLine;
            _itemsGrid.Reposition();
            _scrollView.DragAmountSet += ScrollViewOnDragAmountSet;
        }

        public void Refresh(IList<InventorySlot> inventorySlots)
        {
            // Only existing buttons are visited. Positions past the slot list are cleared, and the
            // rest take the slot's stack and its Index, which need not equal the position.
            for (var i = 0; i < ItemsCount; i++)
            {
                var toolButton = _toolButtons[i];
                if (i > (inventorySlots.Count - 1))
                {
                    toolButton.Clear();
                    continue;
                }

                toolButton = i < _toolButtons.Count ? _toolButtons[i] : _toolButtonFactory.CreateToolButton<IToolButton>(_itemsGridTransform, "ToolButton", 0, false);
                var itemStack = inventorySlots[i].ItemStack;
                toolButton.Reinitialize(itemStack);
                toolButton.SetIndex(inventorySlots[i].Index);
            }
        }

        public void ResetPosition()
        {
            ScrollView.ResetPosition();
        }

        public void SelectButton(int slot, bool selected)
        {
            // The guard only covers an empty palette; otherwise slot is used directly as a list
            // index.
            if (_toolButtons.Count == 0)
            {
                return;
            }
            _toolButtons[slot].Selected = selected;
        }

        public void SetToolButtonFactory(IToolButtonFactory toolButtonFactory)
        {
            _toolButtonFactory = toolButtonFactory;
        }

        public void UpdateSlot(ItemStack itemStack, int slot)
        {
            // Same guard as SelectButton: only an empty palette is skipped.
            if (_toolButtons.Count == 0)
            {
                return;
            }

            _toolButtons[slot].Reinitialize(itemStack);
        }

        protected virtual void OnToolButtonClicked(IToolButton toolButton)
        {
            ToolButtonClicked?.Invoke(toolButton);
        }

        private void OnToolButtonLongPressed(IToolButton toolButton)
        {
            ToolButtonLongPressed?.Invoke(toolButton);
        }

        private void OnToolButtonPressed(IToolButton toolButton, float progress)
        {
            ToolButtonPressed?.Invoke(toolButton, progress);
        }
    }
}
