/*
 * Base for pooled drop-down list items, each bound to a model and a name label. The background
 * sprite is the click target, the selection sprite shows Selected, and Disabled greys the label
 * and blocks clicks. When a model's text is in the localization service's Unity-font list, the
 * label switches to that font. Returning an item to the pool clears its subscribers, hides it and
 * re-enables it for the next use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    abstract class DropDownItem<T> : RuntimeInstantiatedItem, IDropDownItem<T>
    {
        #region --Fields--

        [Specify]
        private UISprite _background;

        [Specify("NameLabel")]
        private UILabel _nameLabel;

        [Specify("Selection")]
        private UISprite _selection;

        private Color _defaultLabelColor;

        private bool _disabled;
        private readonly ILocalizationService _localizationService;

        #endregion

        #region --Events--

        public event Action<T> Clicked;

        #endregion

        #region --Implementation of IDropDownItem<T>--

        public Color BackgroundColor
        {
            get { return _background.color; }
            protected set { _background.color = value; }
        }

        /// <summary>
        /// When the item is disabled, the current label colour is saved before it turns grey, and
        /// enabling restores that colour. The equality guard stops a second disable from saving
        /// grey as the default.
        /// </summary>
        public bool Disabled
        {
            get { return _disabled; }
            set
            {
                if (_disabled == value) return;
                _disabled = value;

                if (value)
                {
                    _defaultLabelColor = _nameLabel.color;
                }

                _nameLabel.color = value ? Color.gray : _defaultLabelColor;
            }
        }

        public int Height
        {
            get { return _background.height; }
        }

        public T Model { get; private set; }

        public bool Selected
        {
            get { return _selection.enabled; }
            set { _selection.enabled = value; }
        }

        /// <summary>
        /// The base Initialize runs first, then the font check, then the text and optional colour.
        /// Model is set last, so clicks raise the new model only after set-up is complete.
        /// </summary>
        public virtual void Initialize(ITransform parent, T model, string name, Color? labelColor = null)
        {
            Initialize(parent, name);
            // The model is turned into a string with ToString and checked against the Unity-font
            // language list. On a match, a UILabelAdvanced label gets the Unity font and stops
            // reacting to font changes.
            UseUnityFontAndDisableFontChangeSupport(model);
            _nameLabel.text = name;

            if (labelColor.HasValue)
            {
                _nameLabel.color = labelColor.Value;
            }

            Model = model;
        }

        /// <summary>
        /// The background is stretched between the target's left and right edges, inset by 1 unit
        /// on each side.
        /// </summary>
        public void SetAnchor(Transform target)
        {
            _background.leftAnchor.target = target;
            _background.rightAnchor.target = target;
            _background.leftAnchor.absolute = 1;
            _background.rightAnchor.absolute = -1;
        }

        public void SetWidth(int width)
        {
            _background.width = width;
        }

        public virtual void OnGetFromPool()
        {
            Enabled = true;
        }

        /// <summary>
        /// Setting Disabled to false restores a saved label colour, so a pooled item comes back
        /// with its normal look.
        /// </summary>
        public void OnPutToPool()
        {
            Clicked = null;
            Enabled = false;
            Disabled = false;
        }

        /// <summary>
        /// The pooled state is reset before the base release runs.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            OnPutToPool();
            return base.Release();
        }

        #endregion

        #region --Constructors--

        protected DropDownItem([Resource("Prefabs/View/Shared/DropDown/DropDownItem")] TestableGameObject obj, ILocalizationService localizationService) : base(obj)
        {
            // The click listener is added once, at construction, and is never removed. Pool reuse
            // therefore depends on clearing Clicked rather than this hook.
            UIEventListener.Get(_background.gameObject).onClick += (go) => { OnClick(); };
            _localizationService = localizationService;
            obj.Transform.ChangeLabelFont(_localizationService.LabelFont);
        }

        #endregion

        #region --Methods--

        protected virtual void OnClicked()
        {
            var handler = Clicked;
            if (handler != null) handler(Model);
        }

        private void OnClick()
        {
            if (_disabled) return;
            OnClicked();
        }

        private void UseUnityFontAndDisableFontChangeSupport(T model)
        {
            if (_localizationService.UnityFontLanguages.Contains((model).ToString()))
            {
                var label = _nameLabel as UILabelAdvanced;

                if (label != null)
                {
                    label.SupportsFontChange = false;
                    label.ambigiousFont = _localizationService.GetFontByType(FontType.Unity);
                }
            }
        }

        #endregion

        }
}
