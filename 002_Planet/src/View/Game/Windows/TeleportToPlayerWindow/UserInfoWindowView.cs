/*
 * Fills a dialog that describes another player and keeps its buttons in step with that player's
 * friendship status. One public SetParameters draws the player's armor and held item on the icon.
 * The other has only a name, so it sets the icon Blackened. Both go through the private
 * SetParameters, which sets the labels and the base dialog's title, text and Teleport button, then
 * relabels and enables the buttons by status. The mute button toggles local state and reports the
 * new value through MuteButtonClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Atlas;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Model.Network.Multiplayer;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Entity;
using Planet.View.Game.Toolbox.ArmorWindow.Components;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using ArmorMaterialType = Planet.Model.Map.Item.Data.ArmorMaterial.ArmorMaterialType;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.TeleportToPlayerWindow
{
    public class UserInfoWindowView : DialogWindowView, IUserInfoWindowView
    {
        [Specify("MuteButton")]
        private UIButtonAdv _muteButton;

        [Specify("MuteButton/Label")]
        private UILabel _muteLabel;

        [Specify("NameLabel")]
        private UILabel _nameLabel;

        [Specify("NameLabel/Value")]
        private UILabel _nameLabelValue;

        [Specify("NeutralButton")]
        private UIButtonAdv _neutralButton;

        [Specify("PlayerIcon/Icon", CreateIfMissing = true)]
        private ArmorPlayerIcon _playerIcon;

        [Specify("PlayerIcon/NameLabel")]
        private UILabel _playerNameLabel;

        private readonly IItemSet _itemSet;
        private bool _isMuted;
        /// <summary>
        /// This flag is read only inside ShouldPositiveButtonBeEnabled, so it must be set before
        /// SetParameters or UpdateFriendshipStatus to affect the button.
        /// </summary>
        private bool _requiresFriendshipForTeleport;

        public UserInfoWindowView([Resource("Prefabs/View/Game/Windows/UserInfoWindow",
                                      ScenePath = "UIRoot/ModalWindowsPanel", DontCreateDuplicates = true)]
                                  TestableGameObject obj,
                                  IUIRootInheritor uiRoot,
                                  IAtlasResources atlasResources,
                                  IToolMeshFactory toolMeshFactory,
                                  IItemSet itemSet,
                                  ILocalizationService localizationService)
            : base(obj, uiRoot, localizationService)
        {
            _itemSet = itemSet;

            _neutralButton.Clicked += NeutralButtonOnClicked;
            _muteButton.Clicked += MuteButtonOnClicked;

            // The icon gets its atlas and model factory here, before any SetParameters call draws
            // on it.
            _playerIcon.SetAtlasResources(atlasResources);
            _playerIcon.SetToolModelFactory(toolMeshFactory);
        }

        [Specify]
        protected override UISprite Background { get; set; }

        public event Action<bool> MuteButtonClicked;

        public override IList<IReleasable> Release()
        {
            // Subscribers are dropped before the base release, so they get no mute events after
            // it.
            MuteButtonClicked = null;
            return base.Release();
        }

        public void SetParameters(EnemyInfo enemy, Dictionary<ArmorType, ItemStack> armors,
                                  UnityEngine.Texture skin, string nameLabelText, string labelText, bool isMuted)
        {
            _playerIcon.Initialize(skin);

            RefreshArmors(armors);
            RefreshItem(enemy.Item.type, (short) enemy.Item.metadata, enemy.Item.rgb);
            SetParameters(nameLabelText, enemy.Name, labelText, enemy.FriendshipStatus);
            SetMuted(isMuted);
        }

        public void SetParameters(string playerName, FriendshipStatus friendshipStatus, string nameLabelText,
                                  string labelText, bool isMuted)
        {
            // Without an enemy record there is no skin, armor or item to draw, so the icon is
            // blackened instead.
            _playerIcon.Blackened = true;

            SetParameters(nameLabelText, playerName, labelText, friendshipStatus);
            SetMuted(isMuted);
        }

        public void SetRequiresFriendshipForTeleport(bool requiresFriendship)
        {
            _requiresFriendshipForTeleport = requiresFriendship;
        }

        public void UpdateFriendshipStatus(FriendshipStatus friendshipStatus)
        {
            switch (friendshipStatus)
            {
                case FriendshipStatus.Approved:
                    _neutralButton.Label.text = LangResources.Friendship.PrivateChat;
                    PositiveButton.Label.text = LangResources.Common.Teleport;
                    break;
                case FriendshipStatus.Pending:
                    _neutralButton.Label.text = LangResources.Friendship.Approve;
                    PositiveButton.Label.text = LangResources.Friendship.Reject;
                    break;
                // Pending relabels the positive button as Reject. None leaves the Teleport label
                // that the private SetParameters set.
                case FriendshipStatus.None:
                    _neutralButton.Label.text = LangResources.Friendship.AddToFriends;
                    break;
            }

            bool positiveButtonEnabled = ShouldPositiveButtonBeEnabled(friendshipStatus);
            PositiveButton.Enabled = positiveButtonEnabled;
            // When the positive button is shown, the neutral button starts at the middle. When it
            // is hidden, the neutral button's left edge anchors at 0, the left side of its target.
            _neutralButton.Background.leftAnchor.relative = positiveButtonEnabled ? .5f : default(float);
        }

        public override void Show()
        {
            base.Show();

            _playerIcon.SetAnimationState(true);
        }

        private void MuteButtonOnClicked()
        {
            // The state flips first, so the event carries the new value: clicking on an unmuted
            // player sends true.
            SetMuted(!_isMuted);
            OnMuteButtonClicked(_isMuted);
        }

        private void NeutralButtonOnClicked()
        {
            OnClosed(WindowButtonType.Neutral);
        }

        private void OnMuteButtonClicked(bool isMuted)
        {
            MuteButtonClicked?.Invoke(isMuted);
        }

        private void RefreshArmors(Dictionary<ArmorType, ItemStack> armors)
        {
            // A null dictionary leaves the icon's current armor as it was. The same holds for any
            // armor type missing from the dictionary.
            if (armors == null)
            {
                return;
            }

            foreach (ArmorType type in armors.Keys.ToArray())
            {
                // A null stack removes the armor in that slot.
                if (armors[type] == null)
                {
                    _playerIcon.RemoveArmor(type);
                }
                else
                {
                    if (armors[type].Item is UnknownItem)
                    {
                        // Unknown items are drawn as leather, using the stack's colour, or 0 when
                        // it has none.
                        _playerIcon.WearArmor(type, ArmorMaterialType.Leather, armors[type].RGB ?? default(int));
                    }
                    else if (armors[type].Item.Id == 86 || armors[type].Item.Id == 397)
                    {
                        _playerIcon.WearHeadItem(armors[type].Item, armors[type].ItemDamage);
                    }
                    else if (armors[type].Item.Id == 443)
                    {
                        // Item id 443 equips the elytra and ignores the colour.
                        _playerIcon.EquipElytra();
                    }
                    else
                    {
                        // Every other item is cast to ItemArmor, so any stack that reaches this
                        // branch must hold an armor item.
                        _playerIcon.WearArmor(type, ((ItemArmor) armors[type].Item).Material.Type,
                                              armors[type].RGB ?? default(int));
                    }
                }
            }
        }

        private void RefreshItem(int itemId, short metaData, int? rgb)
        {
            // The item is looked up in the item set by id and drawn with its metadata and colour.
            _playerIcon.SetItem(itemId != 0 ? _itemSet[itemId] : _itemSet[0], metaData, rgb);
        }

        private void SetMuted(bool isMuted)
        {
            _isMuted = isMuted;
            // The label names the action the button will take: Unmute while muted.
            _muteLabel.text = _isMuted ? LangResources.Friendship.Unmute : LangResources.Friendship.Mute;
        }

        private void SetParameters(string nameLabel, string playerName, string labelText, FriendshipStatus friendshipStatus)
        {
            _nameLabel.text = nameLabel;
            _nameLabelValue.text = playerName;
            _playerNameLabel.text = playerName;
            // The base dialog is told that the positive button says Teleport.
            // UpdateFriendshipStatus runs after this so that it can overwrite that label.
            SetParameters(LangResources.Friendship.UserInfoWindowName, labelText, LangResources.Common.Teleport, null);
            UpdateFriendshipStatus(friendshipStatus);
        }

        private bool ShouldPositiveButtonBeEnabled(FriendshipStatus friendshipStatus)
        {
            // The button is disabled only when friendship is required and the status is not
            // Approved, for example Pending or None.
            return !_requiresFriendshipForTeleport || friendshipStatus == FriendshipStatus.Approved;
        }
    }
}
