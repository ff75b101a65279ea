/*
 * A pooled, clickable row for a scrolling list. Initialize places the row under a parent, sizes
 * it, sets its text, value and font, and hooks it to a scroll view. SetAfter and SetBefore stack
 * it vertically against a neighbouring item, and the pool hooks reset it. Every size comes from
 * the Background widget, which is also the Widget shown to callers. Button clicks become the
 * Clicked event, which carries this item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.Tools.Pool;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Shared.ListItem
{
    public class ListItem : RuntimeInstantiatedItem, IListItem
    {
        private readonly UIWidget[] _componentsInChildren;
        private readonly ILocalizationService _localizationService;

        protected readonly UIFont NGUIFont;
        protected readonly UnityEngine.Font UnityFont;
        private object _value;

        [Specify]
        protected virtual UIWidget Background { get; set; }

        [Specify]
        protected virtual UIButtonAdv Button { get; set; }

        [Specify("Label")]
        protected virtual UILabel Label { get; set; }

        [Specify]
        protected virtual UIDragScrollView UIDragScrollView { get; set; }

        public ListItem([Resource("Prefabs/View/Shared/ListItem")] TestableGameObject obj,
                        [Resource("Fonts/TTF/Arial")] UnityEngine.Font unityFont,
                        [Resource("Fonts/MolotFont")] UIFont nguiFont,
                        ILocalizationService localizationService) : base(obj)
        {
            _localizationService = localizationService;

            UnityFont = unityFont;
            NGUIFont = nguiFont;

            Button.Clicked += ButtonOnClicked;

            // Child widgets are collected once, at construction, so SetWidth does not re-anchor
            // widgets added later.
            _componentsInChildren = Widget.GetComponentsInChildren<UIWidget>().Reverse().ToArray();
        }

        public event Action<IListItem> Clicked;

        public virtual int Height => Background.height;

        public UIWidget Widget => Background;

        public virtual int Width => Background.width;

        public T GetValue<T>()
        {
            // A null value fails this test for every T, so an item initialized with null logs an
            // error and returns default(T) on any GetValue call.
            if (_value is T)
            {
                return (T) _value;
            }

            SLogger.LogError($"Cant convert value to type: {typeof(T)} in {this}", DisplayStackTrace: false);
            return default(T);
        }

        public virtual void Initialize(ITransform parent, string name, string text, object value, FontType fontType,
                                       UIScrollView uiScrollView, int itemsWidth = int.MinValue)
        {
            Initialize(parent, name);
            // SetWidth ignores the int.MinValue default, so the prefab width stays unchanged.
            SetWidth(itemsWidth);
            Label.text = text;
            _value = value;
            SetFontType(fontType);
            UIDragScrollView.scrollView = uiScrollView;
        }

        public virtual void SetAfter(IListItem lastItem)
        {
            int verticalOffset = GetVerticalOffset(lastItem);

            if (lastItem == null)
            {
                return;
            }

            UnityEngine.Vector3 newPosition = this.GetLocalPosition();
            float y = lastItem.GetLocalPosition().y;

            // Subtracting the offset places this item below lastItem. With heights 40 and 30 the
            // offset is 35, so an item placed after one at y = 0 lands at y = -35.
            newPosition.y = y - verticalOffset;

            this.SetLocalPosition(newPosition);
        }

        public virtual void SetBefore(IListItem lastItem)
        {
            int verticalOffset = GetVerticalOffset(lastItem);

            if (lastItem == null)
            {
                return;
            }

            UnityEngine.Vector3 newPosition = this.GetLocalPosition();
            float y = lastItem.GetLocalPosition().y;

            // This mirrors SetAfter: adding the offset places this item above lastItem.
            newPosition.y = y + verticalOffset;

            this.SetLocalPosition(newPosition);
        }

        public void SetValue(object value)
        {
            _value = value;
        }

        public virtual void SetWidth(int itemsWidth)
        {
            // A width of zero or less leaves the item untouched.
            if (itemsWidth <= 0)
            {
                return;
            }

            Background.width = itemsWidth;
            Background.ResizeCollider();

            // The children are re-anchored after the background changes so that they follow the
            // new width.
            foreach (UIWidget child in _componentsInChildren)
            {
                child.ResetAndUpdateAnchorsDelayed();
            }
        }

        public void OnGetFromPool()
        {
        }

        public virtual void OnPutToPool()
        {
            Enabled = false;
            // Removing every subscriber stops a reused item from calling handlers left by its
            // previous owner.
            Clicked = null;
        }

        protected virtual void ButtonOnClicked()
        {
            OnClicked(this);
        }

        protected virtual IEnumerable<UILabel> GetLabels()
        {
            yield return Label;
        }

        protected virtual int GetVerticalOffset(IListItem lastItem)
        {
            if (lastItem == null)
            {
                return 0;
            }

            // The offset is half the sum of both heights, truncated by the cast: heights 41 and 30
            // give 35.
            return (int) ((Height + lastItem.Height) * 0.5f);
        }

        protected virtual void OnClicked(IListItem item)
        {
            Clicked?.Invoke(item);
        }

        protected virtual void SetFontType(FontType type)
        {
            // The localization service can force the Unity font, which overrides the requested
            // type.
            if (_localizationService.LabelFontType == FontType.Unity)
            {
                type = FontType.Unity;
            }

            UnityEngine.Object font = (type == FontType.Unity) ? (UnityEngine.Object) UnityFont : NGUIFont;

            // Subclasses with more labels extend GetLabels so that each of them gets the same
            // font.
            foreach (UILabel label in GetLabels())
            {
                label.ChangeLabelFont(font);
            }
        }
    }
}
