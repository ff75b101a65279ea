/*
 * Shows a long model list in a scroll view while keeping at most about two pages of 25 pooled rows
 * built at once. SkipCount is the 1-based number of the page at the bottom of what is shown.
 * Reaching the bottom, by scrolling or by dragging the scrollbar to 1, appends the next page and
 * trims rows from the top. Reaching the top, or dragging to 0, trims the bottom and rebuilds the
 * page above. SetModel must run first: it stores the model, works out the page count and
 * remainder, and builds the first rows. AllItemsLoaded fires once the last page has been reached
 * with nothing left to trim.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums.View;
using Planet.Model.View.Game.Windows.ListWindows;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Game.Shared.ListItem;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.ListWindows.ItemsList
{
    public abstract class ItemsList<TItem, TModel> : TestableComponent, IItemsList<TItem, TModel>
        where TItem : IListItem
        where TModel : IListWindowViewModel
    {
        [Specify("ScrollView/Container")]
        private GameObject _container;

        [Specify("ScrollBar")]
        private UIScrollBar _uiScrollBar;

        protected const int MaxVisibleItems = 25;
        protected const int MaxVisibleSetOfItems = 2;

        private readonly IListItemFactory<TItem> _listItemFactory;
        private readonly UnityTransform _parent;
        private readonly ITestableGameObjectEventService _testableGameObjectEventService;
        private IListItem _firstItem;
        private IListItem _lastItem;
        /// <summary>
        /// The scrollbar value from the latest onChange, read when a drag ends to tell whether it
        /// stopped at an end.
        /// </summary>
        private float _lastScrollBarValue;
        /// <summary>
        /// Page count, set in CalculateParameters as the ceiling of item count over 25.
        /// </summary>
        private int _maxSkipCount;
        /// <summary>
        /// Set when ResetPosition is asked for while the object is inactive, so the reset happens
        /// on the next Enabled event.
        /// </summary>
        private bool _resetPositionOnEnable;
        /// <summary>
        /// Items on a partial last page, or 0 when the list fits on one page or divides evenly.
        /// </summary>
        protected int Remainder;
        protected int SkipCount;

        protected ItemsList(TestableGameObject obj, IListItemFactory<TItem> listItemFactory, ITestableGameObjectEventService testableGameObjectEventService) : base(obj)
        {
            _testableGameObjectEventService = testableGameObjectEventService;
            _testableGameObjectEventService.SetTestableGameObject(obj);
            _testableGameObjectEventService.Enabled += TestableGameObjectEventServiceOnEnabled;
            _listItemFactory = listItemFactory;

            ScrollView.TopReached += UIScrollViewOnTopReached;
            ScrollView.BottomReached += UIScrollViewOnBottomReached;
            EventDelegate.Add(_uiScrollBar.onChange, UIScrollBarOnChange);
            _uiScrollBar.onDragFinished += UIScrollBarOnDragFinished;
            _parent = new UnityTransform(_container);
            Background.onChange += BackgroundOnChange;
            // Falls back to the foreground widget's width when the scrollbar has no background
            // widget.
            ScrollbarWidth = (_uiScrollBar.backgroundWidget ?? _uiScrollBar.foregroundWidget).width;
        }

        public event Action AllItemsLoaded;
        public event Action<TItem> Clicked;
        public TModel Model { get; private set; }

        [field: Specify]
        protected UIWidget Background { get; }

        protected virtual int DefaultSkipCount => 1;
        /// <summary>
        /// True once the bottom page shown is the final page, for example SkipCount 3 of 3 for 60
        /// items.
        /// </summary>
        protected bool IsOnLastPage => _maxSkipCount == SkipCount;

        protected int ItemsWidth { get; private set; }
        protected int ScrollbarWidth { get; }

        [field: Specify("ScrollView")]
        protected UIScrollViewAdv ScrollView { get; }

        public virtual void PutAll()
        {
            _listItemFactory.PutAll();
        }

        /// <summary>
        /// Rebuilds the rows for the current SkipCount. With SkipCount above 1 it loads the
        /// previous page and the current one together. For example, SkipCount 3 gives
        /// Skip(50-25=25).Take(50), which is items 25 to 74.
        /// </summary>
        public virtual void Refresh()
        {
            ResetModel();

            if (Model != null)
            {
                if (SkipCount > 1)
                {
                    AddBottomItems(Model.Items.Skip(MaxVisibleItems * (SkipCount - 2)).Take(50));
                }
                else
                {
                    AddBottomItems(Model.Items.Take(MaxVisibleItems));
                }
            }
            
            ScrollView.ResetUpdateDelayed(2);
        }

        /// <summary>
        /// Returns every row to the pool and resets the model, then clears the last-row anchor so
        /// the next append starts from the pool's last row.
        /// </summary>
        public virtual void ResetModel()
        {
            PutAll();

            if (Model != null)
            {
                Model.Reset();
            }

            _lastItem = null;
        }

        public void ResetPosition()
        {
            if (Obj.activeInHierarchy)
            {
                _resetPositionOnEnable = false;
                ScrollView.ResetPosition();
            }
            else
            {
                _resetPositionOnEnable = true;
            }
        }

        /// <summary>
        /// ResetModel must run before CalculateParameters and Refresh so old rows are pooled before
        /// new ones are built. If the whole list fits on one page, AllItemsLoaded fires at once
        /// because no bottom scroll will ever trigger it.
        /// </summary>
        public virtual void SetModel(TModel viewModel, bool resetPosition = true)
        {
            Model = viewModel;
            ResetModel();
            CalculateParameters(resetPosition);
            Refresh();
            if (resetPosition)
            {
                ResetPosition();
            }

            if (Model.Items.Count <= MaxVisibleItems)
            {
                OnAllItemsAdded();
            }
        }

        public IList<IReleasable> Release()
        {
            return new List<IReleasable>
            {
                _testableGameObjectEventService,
                _listItemFactory
            };
        }

        private void ListItemOnClicked(IListItem listItem)
        {
            // The cast holds because every row in this list is created by the TItem factory.
            var item = (TItem)listItem;

            OnClicked(item);
        }

        private void TestableGameObjectEventServiceOnEnabled()
        {
            if (_resetPositionOnEnable)
            {
                ResetPosition();
            }
        }

        private void UIScrollViewOnBottomReached()
        {
            AddNextBottomItems();
        }

        private void UIScrollViewOnTopReached()
        {
            // With SkipCount 1 or 2, the first page is already at the top, so there is nothing
            // above to load.
            if (SkipCount - 2 <= 0) return;

            // count to remove
            var countToRemove = IsOnLastPage
                ? Remainder > 0 ? Remainder : MaxVisibleItems
                : MaxVisibleItems;
            PutLast(countToRemove);

            // count to show            
            var currentItems = _listItemFactory.Count % MaxVisibleItems;

            // Example: 60 items, SkipCount 3, 35 rows (items 25 to 59). Removing 10 leaves 25
            // rows, so currentItems is 0 and skipCount is 25*(3-3)=0. Items 0 to 24 are then
            // prepended and SkipCount becomes 2.
            var skipCount = MaxVisibleItems * (SkipCount - (2 + (currentItems == 0 ? 1 : 2)));

            if (skipCount < 0)
            {
                SkipCount--;
                return;
            }
            // Reversed because each row is inserted before the current first row, so the original
            // order comes out on screen.
            var itemList = Model.Items.Skip(skipCount).Take(MaxVisibleItems).Reverse();

            AddTopItems(itemList);
            SkipCount--;
        }

        protected void AddBottomItems(IEnumerable<Couple<string, object>> itemList)
        {
            // Starts from the pool's current last row so new rows chain after what is already
            // shown.
            _lastItem = _listItemFactory.LastOrDefault();

            foreach (var item in itemList)
            {
                var itemValue = CreateItem(item, false);
                itemValue.SetAfter(_lastItem);
                _lastItem = itemValue;

                // Only valid values get click handlers; other rows are shown but do not raise
                // Clicked.
                if (Model.IsValid(item.Second))
                {
                    SubscribeListItem(itemValue);
                }
            }

            ScrollView.StopScroll();
            // Adds a one-shot handler that recomputes the row widths on the next scrollbar change,
            // after the content size may have changed.
            EventDelegate.Add(_uiScrollBar.onChange, ScrollBarOnChange);
        }

        protected void CalculateParameters(bool resetPosition = true)
        {
            var itemsCount = Model.Items.Count;

            // For example, 60 items give ceil(2.4)=3 pages.
            _maxSkipCount = MathU.CeilToInt(itemsCount / (float)MaxVisibleItems);

            if (resetPosition)
            {
                // SkipCount is kept when the position is not reset, so a later Refresh rebuilds
                // around the same page.
                SkipCount = DefaultSkipCount;
            }

            if (itemsCount > MaxVisibleItems)
            {
                Remainder = itemsCount % MaxVisibleItems;
            }
            else
            {
                Remainder = 0;
            }
        }

        protected virtual TItem CreateItem(Couple<string, object> item, bool putToTop)
        {
            var text = item.First;
            var value = item.Second;

            var obj = _listItemFactory.CreateListItem(_parent, text, text, value,
                FontType.Unity, ScrollView, ItemsWidth, putToTop);
            SetItemLocalPosition(obj);

            return obj;
        }

        protected virtual void PutFirst(int count)
        {
            _listItemFactory.PutFirst(count);
        }

        protected virtual void PutLast(int count)
        {
            _listItemFactory.PutLast(count);
        }

        protected void ScrollToBottom()
        {
            SkipCount = _maxSkipCount;
            Refresh();
            ResetPosition();
        }

        protected void ScrollToItemWithIndex(int index)
        {
            if (index >= Model.Items.Count)
            {
                throw new ArgumentOutOfRangeException(
                    $"Index [{index}] cannot be greater than amount of items [{Model.Items.Count}] in list");
            }

            // Sets SkipCount to the number of pages up to and including the one holding the index.
            SkipCount = index / MaxVisibleItems + 1; 
            Refresh();
            ResetPosition();
        }

        protected virtual void SetItemLocalPosition(TItem listItem)
        {
            // When vertical scrolling is on, rows shift left by half the scrollbar width so they
            // stay centred in the narrower space.
            listItem.SetLocalPosition(ScrollView.shouldMoveVertically ? -ScrollbarWidth * 0.5f : 0);
        }

        protected virtual void SubscribeListItem(TItem listItem)
        {
            listItem.Clicked += ListItemOnClicked;
        }

        private void AddNextBottomItems()
        {
            // Number of items already covered by the pages up to SkipCount; the next page exists
            // only while this is below the item count.
            var skipCount = MaxVisibleItems * SkipCount;
            if (skipCount < Model.Items.Count)
            {
                SkipCount++;
                var itemsValue = Model.Items.Skip(skipCount).Take(MaxVisibleItems);
                AddBottomItems(itemsValue);
            }

            // Keeps up to 50 rows, or one full page plus the remainder on the last page. Example
            // for 60 items: moving to page 3 gives 60 rows against a limit of 35, so the first 25
            // are pooled.
            var countToRemove = IsOnLastPage && Remainder > 0
                ? MaxVisibleItems + Remainder
                : 50;

            if (_listItemFactory.Count > countToRemove)
            {
                PutFirst(_listItemFactory.Count - countToRemove);
            }
            else if (IsOnLastPage)
            {
                // Reaching this on the last page with nothing trimmed means all items are loaded.
                OnAllItemsAdded();
            }
        }

        private void AddTopItems(IEnumerable<Couple<string, object>> itemList)
        {
            // First() means the pool must hold at least one row; the top-reached path only runs
            // with SkipCount of 3 or more, after bottom pages were added.
            _firstItem = _listItemFactory.First();

            foreach (var item in itemList)
            {
                var itemValue = CreateItem(item, true);
                itemValue.SetBefore(_firstItem);
                _firstItem = itemValue;

                if (Model.IsValid(item.Second))
                {
                    SubscribeListItem(itemValue);
                }
            }

            ScrollView.StopScroll();
            EventDelegate.Add(_uiScrollBar.onChange, ScrollBarOnChange);
        }
        
        protected virtual void BackgroundOnChange()
        {
            SetItemsWidth();
        }

        private void OnAllItemsAdded()
        {
            AllItemsLoaded?.Invoke();
        }

        private void OnClicked(TItem obj)
        {
            Clicked?.Invoke(obj);
        }

        private void ScrollBarOnChange()
        {
            // Removes itself so the width recalculation runs once per batch of added rows.
            EventDelegate.Remove(_uiScrollBar.onChange, ScrollBarOnChange);
            SetItemsWidth();
        }

        private void SetItemsWidth()
        {
            // Row width is the background width less a margin, and less the scrollbar width as
            // well when vertical scrolling is on.
            ItemsWidth = Background.width - Tools.Tools.BigMargin;

            if (ScrollView.shouldMoveVertically)
            {
                ItemsWidth -= ScrollbarWidth;
            }

            foreach (var listItem in _listItemFactory)
            {
                listItem.SetWidth(ItemsWidth);
                SetItemLocalPosition(listItem);
            }
        }

        private void UIScrollBarOnChange()
        {
            _lastScrollBarValue = UIProgressBar.current.value;
        }

        private void UIScrollBarOnDragFinished()
        {
            // Treats a drag released within 1e-6 of either end like the scroll view reaching that
            // edge.
            if (MathU.Abs(_lastScrollBarValue - 1f) < 1e-06f)
            {
                UIScrollViewOnBottomReached();
            }
            else if (MathU.Abs(_lastScrollBarValue) < 1e-06f)
            {
                UIScrollViewOnTopReached();
            }
        }
    }
}
