/*
 * A button toggles a panel that holds a scrollable list of items, and a selected value is tracked
 * across those items. Initialize takes the item list, sizes the background above or below the
 * button and chains each item under the previous one. Update sets the button caption, closes the
 * panel and marks the matching item as selected. Clicks on items are forwarded through Clicked,
 * and open or close changes are reported through DropDownStateChanged before the panel is
 * switched. Initialize must run before Value, GetItemByModel or Update, because until then _list
 * is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Tools;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Zenjector.Impl;
using Zenjector;
using Zenjector.Interface;
using UnityEngine;

namespace Planet.View.Shared.DropDown
{
    public class DropDown<T> : TestableComponent
    {
        #region --Fields--

        [Specify("Items/Background")]
        private UISprite _background;

        [Specify]
        private UIIconButton _button;

        [Specify("Items")]
        private UIPanel _itemUIPanel;

        [Specify("Items/Background/Grey/LightGrey")]
        private UISprite _lightGreyBackground;

        [Specify("Items/Background/Grey/LightGrey/List")]
        private UIScrollView _uiScrollView;

        /// <summary>
        /// The prefab's background height is read once in the constructor and caps how tall the
        /// item area may grow.
        /// </summary>
        private readonly int _maxHeight;

        private bool _active;

        private List<IDropDownItem<T>> _list;

        #endregion

        #region --Events--

        public event Action<T> Clicked;
        public event Action<bool> DropDownStateChanged;

        #endregion
        #region --Properties--

        /// <summary>
        /// An inactive drop-down disables its button, half-fades the label if there is one, and
        /// ignores button clicks.
        /// </summary>
        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                _button.enabled = value;
                if (_button.Label != null)
                {
                    _button.Label.alpha = value ? 1 : 0.5f;
                }
            }
        }

        public UISprite Background
        {
            get { return _button.Background; }
        }

        public UISprite ItemsBackground
        {
            get { return _background; }
        }

        public ITransform ItemsTransform { get; private set; }

        public Color LabelColor
        {
            get { return _button.Label.color; }
        }

        /// <summary>
        /// Returns the model of the first selected item, or default(T) if none is selected or the
        /// list is empty. Before Initialize, _list is null and the foreach throws.
        /// </summary>
        public T Value
        {
            get
            {
                foreach (var item in _list)
                {
                    if (item.Selected)
                    {
                        return item.Model;
                    }
                }

                return default(T);
            }
        }

        #endregion

        #region --Constructors--

        /// <summary>
        /// Active is set through the property so that the button and label start out in their
        /// enabled look.
        /// </summary>
        public DropDown(TestableGameObject obj) : base(obj)
        {
            Active = true;
            _maxHeight = MathU.Abs(_background.height);
            ItemsTransform = new UnityTransform(_uiScrollView.gameObject);
            _button.Clicked += ButtonOnClicked;
        }

        /// <summary>
        /// The panel's own active flag is the open state, so each click flips it.
        /// </summary>
        private void ButtonOnClicked()
        {
            if (_active)
            {
                SetDropDownState(!_itemUIPanel.gameObject.activeSelf);
            }
        }

        private void DropDownItemOnClicked(T obj)
        {
            OnClicked(obj);
        }

        #endregion

        #region --Methods--

        public void Close()
        {
            if (_itemUIPanel.gameObject.activeSelf)
            {
                SetDropDownState(false);
            }
        }


        public float GetBackgroundHeight()
        {
            // The anchor offsets are subtracted to get the background's height, which
            // ToScreenPixels then converts.
            return (_background.topAnchor.absolute - _background.bottomAnchor.absolute).ToScreenPixels();
        }

        public IDropDownItem<T> GetItemByModel(T model)
        {
            // Models are matched with Equals, so an item whose Model is null throws here. When
            // nothing matches, the result is null.
            return _list.FirstOrDefault(i => i.Model.Equals(model));
        }

        /// <summary>
        /// Auto positioning is not supported and is replaced by Below. An empty list is stored so
        /// that Value still returns default(T), and no layout is done.
        /// </summary>
        public void Initialize(List<IDropDownItem<T>> list, UIPopupList.Position position)
        {
            if (position == UIPopupList.Position.Auto)
            {
                SLogger.LogError(SLogger.LogComponents.GUI, "Support for UIPopupList.Position.Auto isn't implemented. Changing to Below", false);
                position = UIPopupList.Position.Below;
            }
            _list = list;
            if (list.Count == 0)
            {
                SLogger.LogWarning(SLogger.LogComponents.GUI, () => "Amount of IDropDownItem is zero! This shouldn't happen ©");
                return;
            }
            IDropDownItem<T> last = null;

            for (var i = 0; i < list.Count; i++)
            {
                IDropDownItem<T> listDropDownItem = list[i];
                InitializeItem(last, listDropDownItem, i);

                // Only the first pass, where last is null, sizes the background and places the
                // first item. Every later item is chained under it by InitializeItem.
                if (last == null)
                {
                    // The height uses the first item's Height for every row. For example, 5 items
                    // of height 30 with a bottom anchor offset of 2 give 150 + 12 = 162. If
                    // _maxHeight is 120, the result is capped to 120 and the list relies on the
                    // scroll view.
                    var lightGreyBackgroundSpace = 6 * _lightGreyBackground.bottomAnchor.absolute;
                    var backgroundHeight = list.Count * listDropDownItem.Height + lightGreyBackgroundSpace;

                    if (backgroundHeight > _maxHeight)
                    {
                        backgroundHeight = _maxHeight;
                    }

                    // Above anchors both edges to the top of the parent (relative 1), so the box
                    // grows upward from 0 to backgroundHeight. Below anchors to the bottom
                    // (relative 0) and grows down to -backgroundHeight.
                    if (position == UIPopupList.Position.Above)
                    {
                        _background.topAnchor.absolute = backgroundHeight;
                        _background.bottomAnchor.absolute = 0;
                        _background.bottomAnchor.relative = _background.topAnchor.relative = 1f;
                    }
                    else
                    {
                        _background.bottomAnchor.relative = _background.topAnchor.relative = 0;
                        _background.bottomAnchor.absolute = -backgroundHeight;
                        _background.topAnchor.absolute = 0;
                    }
                    // The first item is centred at half the usable height. With the numbers above,
                    // (162 - 12 - 30) / 2 = 60.
                    listDropDownItem.SetLocalPosition(0, (backgroundHeight - lightGreyBackgroundSpace - listDropDownItem.Height) / 2f);
                }

                last = listDropDownItem;
            }
        }

        /// <summary>
        /// Closes the list as well. Every item whose model Equals the given one is selected and all
        /// others are cleared, so an unknown model leaves none selected.
        /// </summary>
        public void Update(T model, string name)
        {
            _button.Label.text = name;
            SetDropDownState(false);

            foreach (var dropDownItem in _list)
            {
                dropDownItem.Selected = dropDownItem.Model.Equals(model);
            }
        }

        /// <summary>
        /// Subclasses override this to style items and must call the base, which chains the item
        /// Height below the previous one, anchors it to the light-grey background and subscribes to
        /// its clicks.
        /// </summary>
        protected virtual void InitializeItem(IDropDownItem<T> last, IDropDownItem<T> listDropDownItem, int index)
        {
            if (last != null)
            {
                listDropDownItem.SetAfter(SetAfterDirection.Bottom, last, last.Height);
            }

            listDropDownItem.SetAnchor(_lightGreyBackground.transform);
            listDropDownItem.Clicked += DropDownItemOnClicked;
        }

        protected virtual void SetDropDownState(bool value)
        {
            // The method does nothing when the panel is already in the requested state, so
            // listeners never get a repeated notification.
            if (_itemUIPanel.gameObject.activeSelf == value) return;

            // The event fires before SetActive, so handlers still see the old panel state.
            OnDropDownStateChanged(value);
            _itemUIPanel.gameObject.SetActive(value);
        }

        #endregion

        private void OnClicked(T obj)
        {
            // The delegate is copied first so that an unsubscribe between the null check and the
            // call cannot leave a null to invoke.
            var handler = Clicked;
            if (handler != null) handler(obj);
        }

        private void OnDropDownStateChanged(bool state)
        {
            var handler = DropDownStateChanged;
            if (handler != null) handler(state);
        }
    }
}
