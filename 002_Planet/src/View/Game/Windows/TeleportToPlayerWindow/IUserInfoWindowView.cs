/*
 * Dialog and message window contract for one player's info. The caller picks one of two
 * SetParameters overloads: a short form with name and friendship status, or a full form with enemy
 * info, armor by slot and a skin texture. Friendship status and the teleport friendship
 * requirement can later be updated on their own, and mute toggles come back as a bool.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Item;
using Planet.Model.Network.Multiplayer;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.Shared.Windows.MessageWindow;
using UnityEngine;

namespace Planet.View.Game.Windows.TeleportToPlayerWindow
{
    public interface IUserInfoWindowView : IDialogWindowView, IMessageWindowView
    {
        event Action<bool> MuteButtonClicked;

        void SetParameters(string playerName, FriendshipStatus friendshipStatus, string nameLabelText, string labelText, bool isMuted);
        /// <summary>
        /// A Dictionary keys armors by ArmorType, so there is at most one item stack per armor
        /// type.
        /// </summary>
        void SetParameters(EnemyInfo enemy, Dictionary<ArmorType, ItemStack> armors, Texture skinTexture, string nameLabelText, string labelText, bool isMuted);
        void SetRequiresFriendshipForTeleport(bool requiresFriendship);
        void UpdateFriendshipStatus(FriendshipStatus friendshipStatus);
    }
}
