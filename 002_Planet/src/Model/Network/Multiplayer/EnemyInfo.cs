/*
 * Carries the state of another player as received from the server, sortable by name. It holds
 * identity, map position, held item, armor, status effects, combat timing and friendship.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Multiplayer
{
    public class EnemyInfo : IComparable {
        public bool? Alive { get; set; }
        public List<pItemStack> Armor { get; set; }
        public FriendshipStatus FriendshipStatus { get; set; }
        public long Id { get; set; }
        public long InBattleTillTick { get; set; }
        public long InBattleLengthTick { get; set; }
        public bool? IsBurning { get; set; }

        /// <summary>
        /// True only when the friendship status is Approved; every other status counts as not a
        /// friend.
        /// </summary>
        public bool IsFriend
        {
            get { return FriendshipStatus == FriendshipStatus.Approved; }
        }
        public bool IsOnline { get; set; }
        public pItem Item { get; set; }
        public pMapPosition MpPosition { get; set; }
        public string Name { get; set; }
        public long SkinId { get; set; }
        public List<pStatusEffect> StatusEffectsList { get; set; }

        /// <summary>
        /// Orders by Name using a case-insensitive ordinal comparison, so "bob" and "Bob" compare
        /// equal. A null argument sorts before this instance, and an argument that is not an
        /// EnemyInfo throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            EnemyInfo otherPlayer = obj as EnemyInfo;
            if (otherPlayer != null)
                return string.Compare(Name, otherPlayer.Name, StringComparison.OrdinalIgnoreCase);
            else
                throw new ArgumentException("Object is not PlayerInfo");
        }
    }
}
