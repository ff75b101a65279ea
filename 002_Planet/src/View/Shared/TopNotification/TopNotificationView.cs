/*
 * Shows one notification at a time as a label that slides down from a hidden position beyond the
 * widget's top, holds for five seconds, slides back and then raises Complete. ShowNotification
 * sets up the icon, the message and the font, then starts the motion through MoveTween. The icon
 * is either an achievement sprite, an item icon created on demand, or a sprite from the default
 * atlas. SetOffset shifts the background's top anchor and replays the slide if a message is up.
 * Each time the label arrives or leaves, DeadArea is updated and WidgetChanged is raised. Clicking
 * the background raises Clicked.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Planet.Ads;
using Planet.Controller.Shared.TopNotification;
using Planet.Model.Achievement;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Scripts.Enums.View;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using Zenjector.Impl;
using Zenjector.Interface;
using UnityEngine;
using Zenjector.Module;
using Zenjector;

namespace Planet.View.Shared.TopNotification
{
    internal class TopNotificationView : OffsettableView, ITopNotificationView
    {
        [Specify("Panel/Label/Icon")]
        private UISprite _icon;

        [Specify("Panel/Label/Background")]
        private UISprite _notificationBackground;

        [Specify("Panel/Label")]
        private UILabel _notificationLabel;

        [Specify]
        private UIWidget _widget;

        private readonly UIAtlas _achievementAtlas;
        private readonly INGUIAtlas _defaultIconSpriteAtlas;
        private readonly Zenject.LazyInject<IItemStackFactory> _itemStackFactory;
        protected readonly UIFont NGUIFont;
        protected readonly UnityEngine.Font UnityFont;
        /// <summary>
        /// Holds the last offset passed to SetOffset; SetOffset uses it to work out how much to add
        /// to or remove from the anchor.
        /// </summary>
        private int _currentOffset;
        /// <summary>
        /// The label's local Y while hidden. It is recomputed whenever the widget changes.
        /// </summary>
        private float _hiddenPosition;
        /// <summary>
        /// The item icon is only created when an achievement with an item is shown; the other paths
        /// check HasValue first so they do not create it.
        /// </summary>
        private Zenject.LazyInject<IToolIcon> _lazyToolIcon;
        /// <summary>
        /// Holds either the slide-in or the slide-out tween; IsShowingNotification reads it.
        /// </summary>
        private Tweener _tween;

        public TopNotificationView(
            [Resource("Prefabs/View/Shared/TopNotification", ScenePath = "UIRoot/Shared")] TestableGameObject obj,
            IUIRootInheritor uiRootInheritor,
            [Resource("Fonts/TTF/Arial")] Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont,
            ILocalizationService localizationService,
            [Resource("Atlases/Achievements/Achievements")] UIAtlas achievementAtlas,
            Zenject.LazyInject<IToolIcon> lazyToolIcon,
            Zenject.LazyInject<IItemStackFactory> itemStackFactory)
            : base(obj, localizationService)
        {
            UnityFont = unityFont;
            NGUIFont = nguiFont;
            _lazyToolIcon = lazyToolIcon;
            _achievementAtlas = achievementAtlas;
            // The prefab's atlas is captured before an achievement can replace it, so
            // non-achievement notifications can switch back to it.
            _defaultIconSpriteAtlas = _icon.atlas;
            _itemStackFactory = itemStackFactory;

            // Null text marks that nothing is showing; SetOffset and the tween chain rely on this.
            _notificationLabel.text = null;
            _icon.enabled = false;
            _widget.onChange += WidgetOnChange;
            _widget.SetAnchor(uiRootInheritor.Transform);
            UIEventListener.Get(_notificationBackground.gameObject).onClick += go => BackgroundOnClick();
            _notificationLabel.width = 290;
            InitializeParameters();
        }

        public event Action Clicked;

        public event Action Complete;

        public event Action WidgetChanged;

        public Rect DeadArea { get; private set; }
        public bool IsShowingNotification { get { return _tween != null && _tween.IsPlaying(); } }

        public sealed override void SetOffset(int offset, OffsetDirection offsetDirection)
        {
            // None combined with zero is treated as Top, so a reset without a direction still
            // removes the applied offset. Other directions are ignored.
            if (offsetDirection == OffsetDirection.None && offset == 0)
            {
                offsetDirection = OffsetDirection.Top;
            }

            if (offsetDirection != OffsetDirection.Top)
            {
                return;
            }

            // An unchanged offset returns early, leaving the anchor and any running tween
            // untouched.
            if (_currentOffset == offset)
            {
                return;
            }

            // A positive offset replaces whatever offset is already applied to the anchor. Zero
            // or a negative value removes the previously applied offset.
            if (offset > 0)
            {
                // For example, going from 10 to 25 adds 15, and going from 0 to 20 adds 20. In the
                // other branch, going from 10 to 0 subtracts 10.
                _notificationBackground.topAnchor.absolute += offset - Math.Max(_currentOffset, 0);
            }
            else
            {
                _notificationBackground.topAnchor.absolute -= _currentOffset;
            }

            _currentOffset = offset;
            base.SetOffset(offset, offsetDirection);

            // While a message is up, the running tween is killed without its callbacks, the label
            // snaps to the hidden spot and slides back in 0.02 s. This also restarts the
            // five-second hold.
            if (!string.IsNullOrEmpty(_notificationLabel.text))
            {
                _tween.Kill();
                _notificationLabel.SetLocalPositionY(_hiddenPosition);

                MoveTween(0.02f);
            }
        }

        public virtual void ShowNotification(TopNotificationController.Notification notification)
        {
            if (notification.Source == TopNotificationSource.Achievement)
            {
                // MetaData is cast directly, so a non-Achievement object for this source throws
                // InvalidCastException.
                var achievement = (Achievement)notification.MetaData;

                if (achievement.Item != null)
                {
                    // The item icon is parented to the label and given the sprite icon's size and
                    // position. It then shows a one-item stack built from the achievement's item,
                    // and the plain sprite is hidden.
                    _lazyToolIcon.Value.SetParentTransform(new UnityTransform(_notificationLabel.gameObject));
                    _lazyToolIcon.Value.Scale = new UnityEngine.Vector2(_icon.width, _icon.height);
                    _lazyToolIcon.Value.SetLocalPosition(_icon.GetLocalPosition());
                    _lazyToolIcon.Value.Enabled = true;
                    _lazyToolIcon.Value.Initialize(_itemStackFactory.Value.CreateItemStack(achievement.Item.type, 1, achievement.Item.metadata, achievement.Item.rgb));

                    _icon.enabled = false;
                }
                else
                {
                    // Checking HasValue avoids creating the item icon only to clear it.
                    if (_lazyToolIcon.HasValue)
                    {
                        _lazyToolIcon.Value.Clear();
                    }

                    _icon.enabled = true;
                    _icon.atlas = _achievementAtlas;
                    _icon.spriteName = notification.IconPath;
                }

                _notificationBackground.topAnchor.target = _icon.cachedTransform;
            }
            else
            {
                // The icon is shown only when IconPath is non-empty, and it always uses the
                // default atlas here.
                _icon.enabled = !string.IsNullOrEmpty(notification.IconPath);
                _icon.atlas = _defaultIconSpriteAtlas;
                if (_icon.enabled)
                {
                    _icon.spriteName = notification.IconPath;
                }
                _notificationBackground.topAnchor.target = _icon.cachedTransform;

                if (_lazyToolIcon.HasValue)
                {
                    _lazyToolIcon.Value.Enabled = false;
                }
            }

            _notificationLabel.text = notification.Message;

            if (notification.NGUIFont && LocalizationService.CurrentLocalizationSupportsNguiFont)
            {
                _notificationLabel.ambigiousFont = NGUIFont;
            }
            else
            {
                _notificationLabel.ambigiousFont = UnityFont;
            }

            // Slides in over 0.5 s. The icon state set above decides how far down the label goes.
            MoveTween(0.5f);
        }

        public override void Close()
        {
            // Kill does not run the completion callbacks, so closing raises neither WidgetChanged
            // nor Complete.
            _tween.Kill();
            _notificationLabel.SetLocalPositionY(_hiddenPosition);
            _notificationLabel.text = null;
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            // Only the top direction has an anchor for the base class to offset; other directions
            // return null.
            return offsetDirection == OffsetDirection.Top ? new List<OriginalAnchor>(){new OriginalAnchor(_widget, true)} : null;
        }

        protected void OnClicked()
        {
            var handler = Clicked;

            if (handler != null)
            {
                handler();
            }
        }

        private void BackgroundOnClick()
        {
            OnClicked();
        }

        private void InitializeParameters()
        {
            // Places the label one background height beyond the widget's top edge. For example, a
            // widget height of 640 and a background height of 100 give Y = 420.
            _notificationLabel.SetLocalPositionY(_widget.height * 0.5f + _notificationBackground.height);
            _hiddenPosition = _notificationLabel.GetLocalPosition().y;
        }

        private void MoveTween(float duration)
        {
            // A request that arrives while a tween runs is logged and dropped, not queued.
            if (_tween != null && _tween.IsPlaying())
            {
                SLogger.LogError(SLogger.LogComponents.Friendship, "Tween is already playing - this shouldn't happen");
                return;
            }

            var trans = _notificationLabel.cachedTransform;
            // && binds tighter than ||. The icon's height plus its bottom-anchor gap is counted
            // whenever either the sprite or the item icon is shown.
            var iconHeight = _icon.enabled || _lazyToolIcon.HasValue && _lazyToolIcon.Value.Enabled
                ? _icon.height + _icon.bottomAnchor.absolute
                : 0;
            // For example, a widget height of 640 and a sprite border of 12 give y = 308. An icon
            // 48 high with a bottom gap of 4 then lowers the target to 256.
            var y = _widget.height * 0.5f - MathU.Abs(_notificationBackground.GetAtlasSprite().borderTop);


            // The chain runs in this order: slide in, report the area, wait 5 s, slide back over
            // 0.3 s, report again, clear the text, raise Complete.
            _tween = trans.DOLocalMoveY(y - iconHeight, duration)
                .OnComplete(() =>
                {
                    NotificationWidgetOnChange();
                    _tween = trans.DOLocalMoveY(_hiddenPosition, 0.3f).SetDelay(5).OnComplete(() =>
                    {
                        NotificationWidgetOnChange();
                        _notificationLabel.text = null;
                        OnComplete();
                    });
                });
        }

        private void NotificationWidgetOnChange()
        {
            // DeadArea holds the background's rect at the moment the label stops, for listeners of
            // WidgetChanged.
            DeadArea = _notificationBackground.GetWidgetRect(1f);

            var handler = WidgetChanged;
            if (handler != null)
            {
                handler();
            }
        }

        private void OnComplete()
        {
            var handler = Complete;

            if (handler != null)
            {
                handler();
            }
        }

        private void WidgetOnChange()
        {
            // A widget change recomputes the hidden spot and also moves the label there at once.
            InitializeParameters();
        }
    }
}
