/*
 * One pooled breadcrumb button. Initialize resizes and offsets its label and background depending
 * on whether it is the first, a middle or the last step. It parents the step to the scroll view's
 * panel and places it right of the previous step, overlapping by the sprite borders. The
 * constructor records the default sizes and label position so OnPutToPool can restore them before
 * reuse.
 */
using System;
using System.Collections.Generic;
using Planet.Model.View.Breadcrumbs;
using Planet.Service.Localization;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Breadcrumbs
{
    internal class BreadcrumbsStep<T> : TestableComponent, IBreadcrumbsStep<T>
    {
        #region Static Fields

        /// <summary>
        /// Shared by all steps with the same T. Each Initialize takes two depths counting down from
        /// int.MaxValue, so each label draws above its own background and later steps draw beneath
        /// earlier ones. Nothing here resets it.
        /// </summary>
        private static int _depth = int.MaxValue;

        #endregion

        #region Fields

        [Specify]
        private readonly UIButtonAdv _button;
        [Specify] private readonly UIDragScrollView _dragScrollView;
        private readonly int _backgroundWidth;
        private readonly Vector3 _defaultLabelLocalPosition;
        private readonly int _defaultLabelWidth;
        private readonly int _offset;
        private readonly UISpriteData _uiSpriteData;

        private BreadcrumbsStepViewModel<T> _model;

        #endregion

        #region Events

        public event Action<BreadcrumbsStepViewModel<T>> Clicked;

        #endregion

        #region Constructors

        public BreadcrumbsStep([Resource("Prefabs/View/Shared/Breadcrumbs/")] TestableGameObject obj, ILocalizationService localizationService) : base(obj)
        {
            _button.Clicked += ButtonOnClicked;
            _uiSpriteData = _button.Background.atlas.GetSprite(_button.Background.spriteName);
            _backgroundWidth = _button.Background.width;
            _defaultLabelWidth = _button.Label.width;
            _defaultLabelLocalPosition = _button.Label.GetLocalPosition();

            obj.Transform.ChangeLabelFont(localizationService.LabelFont);
        }

        #endregion

        #region Public Methods

        public void Initialize(BreadcrumbsStepViewModel<T> model, string name, UIScrollView scrollView, IBreadcrumbsStep<T> previousStep, bool isLast)
        {
            _model = model;

            var isFirst = previousStep == null;

            // Sizes shrink relative to their current values, so OnPutToPool must restore the
            // defaults or each reuse would shrink further. Example: label 200 with right border 20
            // becomes 180; a non-first last step with left border 10 ends at 170. A single item
            // counts as first and never gets the last-step handling.
            _button.Label.width -= _uiSpriteData.borderRight;

            if (isFirst)
            {
                _button.Background.width -= _uiSpriteData.borderRight;
            }
            else
            {
                // A non-first step shifts its label right by the right border to clear the overlap
                // with the previous step. A last step is also flipped horizontally and shifted by
                // the right border minus the left border.
                var backgroundOffsetPosition = _button.Label.GetLocalPosition();
                backgroundOffsetPosition.x += _uiSpriteData.borderRight;
                if (isLast)
                {
                    _button.Background.flip = UIBasicSprite.Flip.Horizontally;
                    backgroundOffsetPosition.x += _uiSpriteData.borderRight - _uiSpriteData.borderLeft;
                    _button.Label.width -= _uiSpriteData.borderLeft;
                }

                _button.Label.SetLocalPosition(backgroundOffsetPosition);
            }

            _dragScrollView.scrollView = scrollView;
            this.SetParentTransform(scrollView.panel.cachedGameObject);
            if (previousStep != null)
            {
                // The step is placed the previous background's width minus both borders to the
                // right, minus one more right border for a last step. For example, width 150 with
                // borders 20 and 10 gives 120, or 100 for a last step.
                var offset = ((BreadcrumbsStep<T>) previousStep)._button.Background.width - _uiSpriteData.borderRight - _uiSpriteData.borderLeft;
                if (isLast)
                {
                    offset -= _uiSpriteData.borderRight;
                }
                this.SetAfter(SetAfterDirection.Right, previousStep, offset);
            }

            _button.Label.depth = _depth--;
            _button.Background.depth = _depth--;

            _button.Label.text = name;
        }

        #endregion

        #region Interface Implementations

        #region IPoolable

        public void OnGetFromPool()
        {
            Enabled = true;
        }

        public void OnPutToPool()
        {
            // Drops every click subscriber so the component's handler from an earlier model does
            // not fire again after reuse.
            Clicked = null;
            _button.Label.SetLocalPosition(_defaultLabelLocalPosition);
            _button.Label.width = _defaultLabelWidth;
            _button.Background.flip = UIBasicSprite.Flip.Nothing;
            _button.Background.width = _backgroundWidth;
            Enabled = false;
        }

        #endregion

        #region IReleasable

        /// <summary>
        /// Release only returns the step to its pooled state; it does not destroy the object.
        /// </summary>
        public IList<IReleasable> Release()
        {
            OnPutToPool();
            return null; 
        }

        #endregion

        #endregion

        #region Event Handlers

        private void ButtonOnClicked()
        {
            OnClicked(_model);
        }

        #endregion

        #region Virtual Methods

        private void OnClicked(BreadcrumbsStepViewModel<T> model)
        {
            Clicked?.Invoke(model);
        }

        #endregion
    }
}
