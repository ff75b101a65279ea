/*
 * Shows one pooled list row for a friend: an icon, a name label, an optional status badge, an
 * online dot, a notification dot and one action button whose icon depends on the friendship
 * status. Initialize fills the row from a UserInfo value. Select switches the selection highlight
 * and, unless an action was already performed, shows the action button that fits the status. Both
 * end in SetAnchors, which lays the label and icon out around whichever widgets are visible. Row
 * clicks raise Clicked with Select and action-button clicks raise it with Options; subscribers are
 * dropped when the row goes back to the pool.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.View.Friendship;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Game.Shared.ListItem.IconListItem;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.FriendshipListItem.Friendship
{
    internal class FriendshipListItem : IconListItem, IFriendshipListItem
    {
        public FriendshipListItem([Zenjector.Module.Resource("Prefabs/View/Friendship/FriendshipListItem")]TestableGameObject obj,
                                     [Zenjector.Module.Resource("Fonts/TTF/Arial")] Font unityFont,
                                     [Zenjector.Module.Resource("Fonts/MolotFont")]UIFont nguiFont, ILocalizationService localizationService)
            : base(obj, unityFont, nguiFont, localizationService)
        {
            _actionButton.Clicked += ActionButtonOnClicked;
            // The prefab's anchors are captured once, so SetAnchors can rebuild each layout from
            // the same defaults rather than from a layout it already changed.
            _labelDefaultAnchors = Label.GetAnchorsAdvanced();
            _iconDefaultAnchors = Icon.GetAnchorsAdvanced();

            ChangeInterfaceDesign();
        }

        [Specify("ActionButton")]
        private UIButtonAdv _actionButton;

        [Specify("ActionButton/Icon")]
        private UISprite _actionButtonIcon;

        [Specify("Notification")]
        private UISprite _notification;

        [Specify("OnlineStatus")]
        private UISprite _onlineStatus;

        [Specify("Status")]
        private UISprite _status;

        private readonly AnchorAdvanced _iconDefaultAnchors;
        
        private readonly AnchorAdvanced _labelDefaultAnchors;

        private readonly Color _buddyColor = new Color(0.298f, 0.604f, 0.9686f);

        private readonly Color _checkIconGradientBottomColor = new Color(0, 0.565f, 0.051f);

        private readonly Color _checkIconGradientTopColor = new Color(0.161f, 0.929f, 0.184f);

        private readonly Color _gearIconGradientBottomColor = new Color(0.114f, 0.628f, 0.839f);

        private readonly Color _gearIconGradientTopColor = new Color(0.439f, 0.898f, 0.969f);

        private readonly Color _pendingColor = Color.yellow;

        private readonly Color _questionMarkIconGradientBottomColor = new Color(1f, 0.741f, 0f);

        private readonly Color _questionMarkIconGradientTopColor = new Color(1f, 0.988f, 0f);

        public event Action<IFriendshipListItem, FriendshipAction> Clicked;

        /// <summary>
        /// True after DisableActionButtons; while set, Select changes only the highlight and leaves
        /// the action button off. Initialize and DisableAllButtons clear it.
        /// </summary>
        public bool ActionPerformed
        {
            get;
            private set;
        }

        public void DisableActionButtons()
        {
            ActionPerformed = true;
            _actionButton.Enabled = false;
        }

        public void Select(bool state)
        {
            // Returning early on an unchanged state skips the button reset and the relayout.
            if (Button.IsSelected == state)
            {
                return;
            }

            Button.SetSelectedState(state);

            // This check runs before DisableAllButtons, which would clear the flag.
            if (ActionPerformed)
            {
                return;
            }

            // Deselecting ends here with every button hidden, so SetAnchors stretches the label to
            // the row's right edge.
            DisableAllButtons();

            if (state)
            {
                var friend = GetValue<UserInfo>();
                switch (friend.Status)
                {
                    case FriendshipStatus.Approved:
                    {
                        _actionButton.Enabled = true;
                        // Selecting an approved friend clears IsApproveStarted on the shared
                        // UserInfo object itself, not on a copy in the row.
                        friend.IsApproveStarted = false;
                        if (friend.IsRequestingPermissions || friend.IsInvitingToPlay)
                        {
                            _actionButtonIcon.spriteName = "Friendship/QuestionMark";
                            _actionButtonIcon.gradientTop = _questionMarkIconGradientTopColor;
                            _actionButtonIcon.gradientBottom = _questionMarkIconGradientBottomColor;
                        }
                        else
                        {
                            _actionButtonIcon.spriteName = "Gear";
                            _actionButtonIcon.gradientTop = _gearIconGradientTopColor;
                            _actionButtonIcon.gradientBottom = _gearIconGradientBottomColor;
                        }
                        break;
                    }
                    case FriendshipStatus.Pending:
                    {
                        // A pending request whose approval has started gets no action button.
                        if (!friend.IsApproveStarted)
                        {
                            _actionButton.Enabled = true;
                            _actionButtonIcon.spriteName = "Friendship/QuestionMark";
                            _actionButtonIcon.gradientTop = _questionMarkIconGradientTopColor;
                            _actionButtonIcon.gradientBottom = _questionMarkIconGradientBottomColor;
                        }
                        break;
                    }
                    case FriendshipStatus.None:
                    {
                        _actionButton.Enabled = true;
                        _actionButtonIcon.spriteName = "Friendship/Mark";
                        _actionButtonIcon.gradientTop = _checkIconGradientTopColor;
                        _actionButtonIcon.gradientBottom = _checkIconGradientBottomColor;
                        break;
                    }
                    // Any status other than Approved, Pending or None throws.
                    default: throw new ArgumentOutOfRangeException();
                }
            }

            SetAnchors();
        }

        public void ShowNotification()
        {
            _notification.enabled = true;
        }

        public override void Initialize(ITransform parent, string name, string text, object value, FontType fontType, UIScrollView uiScrollView, int itemsWidth = -2147483648)
        {
            // Clearing the flag first lets the Select(false) call below reset the buttons of a row
            // reused from the pool.
            ActionPerformed = false;
            base.Initialize(parent, name, text, value, fontType, uiScrollView, itemsWidth);
            Select(false);
            DisableAllButtons();

            var friend = value as UserInfo;
            // On a null or non-UserInfo value the error is logged and the row keeps its earlier
            // layout, because SetAnchors is skipped.
            if (friend == null)
            {
                SLogger.LogError(SLogger.LogComponents.Friendship, "value as FriendInfo == null");
                return;
            }
            else if (friend.Id == -1)
            {
                // Id -1 hides the icon, both status sprites and the action button, so SetAnchors
                // centres the label across the whole background.
                Icon.enabled = _onlineStatus.enabled = _status.enabled = false;
                _actionButton.Enabled = false;
            }
            else
            {
                Icon.enabled = true;
                SetOnlineStatus(friend);
                _onlineStatus.enabled = friend.Status == FriendshipStatus.Approved;
                _status.enabled = friend.Status != FriendshipStatus.None;
                if (_status.enabled)
                {
                    // Approved shows the buddy sprite in blue, Pending shows a question mark in
                    // yellow, and None shows no badge.
                    _status.spriteName = friend.Status == FriendshipStatus.Approved ? "Friendship/Buddy" : "Friendship/QuestionMark";
                    _status.color = friend.Status == FriendshipStatus.Approved ? _buddyColor : _pendingColor;
                }
            }

            SetAnchors();
        }

        public override void OnPutToPool()
        {
            base.OnPutToPool();
            // Clearing subscribers stops a reused row from calling handlers of its earlier owner.
            Clicked = null;
        }

        private void ActionButtonOnClicked()
        {
            OnClicked(this, FriendshipAction.Options);
        }

        protected override void OnClicked(IListItem item)
        {
            OnClicked(this, FriendshipAction.Select);
        }

        private void ChangeInterfaceDesign()
        {
            // Recolouring happens only in the alternative design; otherwise the prefab colours
            // stay.
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            Button.defaultColor = new Color32(100, 210, 238, 255);
            Button.UnselectedColor = new Color32(100, 210, 238, 255);
            Button.SelectedColor = new Color32(66, 124, 140, 255);
            Label.color = new Color32(0, 0, 0, 180);
            _actionButton.defaultColor = new Color32(90, 151, 197, 255);
        }

        private void DisableAllButtons()
        {
            ActionPerformed = false;
            _actionButton.Enabled = false;
            _notification.enabled = false;
        }

        private void OnClicked(IFriendshipListItem userInfo, FriendshipAction action)
        {
            // The delegate is copied first, so the null check and the call use the same handler
            // list.
            var handler = Clicked;
            if (handler != null)
            {
                handler(userInfo, action);
            }
        }

        private void SetAnchors()
        {
            // Works on a copy, so the stored defaults stay unchanged.
            var anchors = new AnchorAdvanced(_labelDefaultAnchors);

            if (_actionButton.Enabled)
            {
                // With the button visible the label ends at the button's left side (relative 0);
                // otherwise it ends at the background's right side (relative 1).
                anchors.Right = _actionButton.transform;
                anchors.RightRelative = 0;
            }
            else
            {
                anchors.Right = Background.cachedTransform;
                anchors.RightRelative = 1;
            }

            if (Icon.enabled)
            {
                anchors.Left = Icon.cachedTransform;
                anchors.LeftRelative = 1;
                Label.alignment = NGUIText.Alignment.Left;
            }
            else
            {
                anchors.Left = Background.cachedTransform;
                anchors.LeftRelative = 0;
                Label.alignment = NGUIText.Alignment.Center;
            }

            Label.SetAnchorAdvanced(anchors);

            if (Icon.enabled)
            {
                anchors = new AnchorAdvanced(_iconDefaultAnchors);
                // A status badge keeps the default icon anchors. With only the online dot, the
                // icon's left edge follows the dot. With neither, both icon edges sit on the
                // background's left edge.
                if (!_status.enabled)
                {
                    if (!_onlineStatus.enabled)
                    {
                        anchors.Left = anchors.Right = Background.cachedTransform;
                        anchors.LeftRelative = anchors.RightRelative = 0;
                    }
                    else
                    {
                        anchors.Left = _onlineStatus.cachedTransform;
                    }
                }

                Icon.SetAnchorAdvanced(anchors);
            }

            Label.UpdateAnchors();
        }

        private void SetOnlineStatus(UserInfo friend)
        {
            // Online wins over away; a friend who is neither shows gray.
            if (friend.IsOnline)
            {
                _onlineStatus.color = Color.green;
                return;
            }

            if (friend.IsAway)
            {
                _onlineStatus.color = Color.yellow;
                return;
            }

            _onlineStatus.color = Color.gray;
        }
    }
}
