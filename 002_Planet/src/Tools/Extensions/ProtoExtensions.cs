/*
 * Converts between generated network protocol types and the game's own enums and models, and
 * formats some protocol records for logs. Most conversions are switch statements. The conversions
 * to TileEntityType, GameType and the protocol entity type throw on an unknown value. The product,
 * room list, reward task and session conversions log the exception and return a fallback instead.
 * Two methods decide whether a user may edit or join a room from its owner id, its privilege
 * setting and the user's friendship status with the owner.
 */
using System;
using System.Collections.Generic;

using Planet.Enums;
using Planet.Enums.Store;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;

namespace Planet.Tools.Extensions
{
	static class ProtoExtensions
	{
		/// <summary>
		/// Only x and z are printed, e.g. chunkPosition [x:3; z:-2].
		/// </summary>
		public static string ConvertToString(this protocol.pChunkPosition chunkPosition)
		{
			return string.Format("chunkPosition [x:{0}; z:{1}]", chunkPosition.x, chunkPosition.z);
		}

		/// <summary>
		/// Prints the chunk, then the local x, y and z, then pitch and yaw joined by a colon, e.g.
		/// rotation:10:90.
		/// </summary>
		public static string ConvertToString(this protocol.pMapPosition mapPosition)
		{
			return string.Format("chunkPosition [x:{0}; z:{1}] localPosition [x:{2}; y:{3}; z:{4}] rotation:{5}:{6}", mapPosition.chunk_position.x, mapPosition.chunk_position.z, mapPosition.x, mapPosition.y, mapPosition.z, mapPosition.pitch, mapPosition.yaw);
		}

		public static string ConvertToString(this protocol.pUser userInfo)
		{
			return string.Format("userId:{0}; nickname:{1}", userInfo.id, userInfo.nickname);
		}

		/// <summary>
		/// Always overwrites owner_id with long.MinValue, so the privilege checks treat any user
		/// whose id is not long.MinValue as a non-owner. An id of 0 is also replaced by
		/// long.MinValue, while a nonzero id is kept; the changed room is returned.
		/// </summary>
		public static protocol.pRoom Default(this protocol.pRoom room)
		{
			room.owner_id = long.MinValue;
			if (room.id == 0)
			{
				room.id = long.MinValue;
			}
			return room;
		}

		/// <summary>
		/// The owner is always granted. For anyone else, OWNER privilege denies, FRIENDS grants
		/// only when the friendship status is Approved, and any other privilege grants; e.g.
		/// FRIENDS with any status other than Approved returns false.
		/// </summary>
		public static bool IsEditPrivilegeGranted(this protocol.pRoom room, long forUserId, FriendshipStatus ownerFriendshipStatus)
		{
			if (room.owner_id != forUserId)
			{
				if (room.edit_privilege == protocol.pMapPrivilege.OWNER)
				{
					return false;
				}
				if (room.edit_privilege == protocol.pMapPrivilege.FRIENDS && ownerFriendshipStatus != FriendshipStatus.Approved)
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Same rules as the edit check, applied to join_privilege instead.
		/// </summary>
		public static bool IsJoinMapPrivilegeGranted(this protocol.pRoom room, long forUserId, FriendshipStatus ownerFriendshipStatus)
		{
			if (room.owner_id != forUserId)
			{
				if (room.join_privilege == protocol.pMapPrivilege.OWNER)
				{
					return false;
				}
				if (room.join_privilege == protocol.pMapPrivilege.FRIENDS && ownerFriendshipStatus != FriendshipStatus.Approved)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Skips the first stack and returns the rest, e.g. 4 stacks give stacks 1 to 3. With one
		/// stack or none it returns null rather than an empty list.
		/// </summary>
		public static List<protocol.pItemStack> ToArmorList(this protocol.pInventory inventory)
		{
			if (inventory.item_stacks.Count <= 1)
			{
				return null;
			}
			List<protocol.pItemStack> result = new List<protocol.pItemStack>();
			for (int i = 1; i < inventory.item_stacks.Count; i++)
			{
				result.Add(inventory.item_stacks[i]);
			}
			return result;
		}

		/// <summary>
		/// Throws for any block entity type not listed, so callers may only pass these seven.
		/// </summary>
		public static TileEntityType ToTileEntityType(this protocol.pBlockEntityType blockEntityType)
		{
			switch (blockEntityType)
			{
				case protocol.pBlockEntityType.CAULDRON:
					return TileEntityType.Cauldron;
				case protocol.pBlockEntityType.SIGN:
					return TileEntityType.Sign;
				case protocol.pBlockEntityType.DISPENSER:
					return TileEntityType.Dispenser;
				case protocol.pBlockEntityType.DROPPER:
					return TileEntityType.Dropper;
				case protocol.pBlockEntityType.CHEST:
					return TileEntityType.Chest;
				case protocol.pBlockEntityType.FURNACE:
					return TileEntityType.Furnace;
				case protocol.pBlockEntityType.BREWING_STAND:
					return TileEntityType.Brewing;
				default:
					throw new ArgumentOutOfRangeException("blockEntityType", blockEntityType, null);
			}
		}
		
		/// <summary>
		/// An unlisted product type is logged and treated as RentChunk rather than thrown.
		/// </summary>
		public static ClientProductType ToClientProductType(this protocol.pProductType productType)
		{
			switch (productType)
			{
				case protocol.pProductType.REMOVE_ADS:
					return ClientProductType.RemoveAds;
				case protocol.pProductType.SKIN:
					return ClientProductType.Skin;
				case protocol.pProductType.INVENTORY_ITEM:
					return ClientProductType.Item;
				case protocol.pProductType.PACK:
					return ClientProductType.Pack;
				case protocol.pProductType.BUY_CHUNK:
					return ClientProductType.RentChunk;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("productType", productType, null));
					return ClientProductType.RentChunk;
			}
		}
		
		/// <summary>
		/// Only the creative and survival modes are accepted; any other mode throws.
		/// </summary>
		public static GameType ToGameType(this protocol.pGameMode gameMode)
		{
			switch (gameMode)
			{
				case protocol.pGameMode.CREATIVE:
					return GameType.Creative;
				case protocol.pGameMode.SURVIVAL:
					return GameType.Survival;
				default:
					throw new ArgumentOutOfRangeException("gameMode", gameMode, null);
			}
		}
		
		/// <summary>
		/// ROOMS_BY_IDS maps to Recent; an unlisted list type is logged and becomes Newest.
		/// </summary>
		public static OwnedRoomsFilter ToOwnedRoomsFilter(this protocol.pRoomListType roomListType)
		{
			switch (roomListType)
			{
				case protocol.pRoomListType.USER_ROOMS:
					return OwnedRoomsFilter.OwnMaps;
				case protocol.pRoomListType.FRIENDS_ROOMS:
					return OwnedRoomsFilter.Friends;
				case protocol.pRoomListType.ROOMS_BY_LIKES:
					return OwnedRoomsFilter.ByLikes;
				case protocol.pRoomListType.ROOMS_BY_ONLINE:
					return OwnedRoomsFilter.ByOnline;
				case protocol.pRoomListType.NEWEST_ROOMS:
					return OwnedRoomsFilter.Newest;
				case protocol.pRoomListType.ROOMS_BY_IDS:
					return OwnedRoomsFilter.Recent;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("roomListType", roomListType, null));
					return OwnedRoomsFilter.Newest;
			}
		}

		/// <summary>
		/// Copies the block id and metadata into a new protocol item as ints.
		/// </summary>
		public static protocol.pItem ToPItem(this BlockData blockData)
		{
			protocol.pItem item = new protocol.pItem();
			item.type = (int)blockData.Id;
			item.metadata = (int)blockData.Metadata;

			return item;
		}

		/// <summary>
		/// The item damage value travels in the protocol metadata field.
		/// </summary>
		public static protocol.pItem ToPItem(this ItemStack itemStack)
		{
			protocol.pItem item = new protocol.pItem();
			item.type = (int)itemStack.Item.Id;
			item.metadata = (int)itemStack.ItemDamage;

			return item;
		}

		/// <summary>
		/// Reverse of ToClientProductType, but an unlisted value is logged and becomes PACK,
		/// whereas the reverse falls back to RentChunk.
		/// </summary>
		public static protocol.pProductType ToProductType(this ClientProductType type)
		{
			switch (type)
			{
				case ClientProductType.RemoveAds:
					return protocol.pProductType.REMOVE_ADS;
				case ClientProductType.Pack:
					return protocol.pProductType.PACK;
				case ClientProductType.Skin:
					return protocol.pProductType.SKIN;
				case ClientProductType.Item:
					return protocol.pProductType.INVENTORY_ITEM;
				case ClientProductType.RentChunk:
					return protocol.pProductType.BUY_CHUNK;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("type", type, null));
					return protocol.pProductType.PACK;
			}
		}

		/// <summary>
		/// Adult and young variants of a creature map to one protocol type, and both Fireball and
		/// GhastFireball map to FIREBALL, so this mapping cannot be inverted one to one.
		/// </summary>
		public static protocol.pMapEntityType ToPType(this EntityType type)
		{
			switch (type)
			{
				case EntityType.Rabbit:
				case EntityType.RabbitChild:
					return protocol.pMapEntityType.RABBIT;
				
				case EntityType.Calf:
				case EntityType.Cow:
					return protocol.pMapEntityType.COW;

				case EntityType.Pig:
				case EntityType.Piglet:
					return protocol.pMapEntityType.PIG;

				case EntityType.Lamb:
				case EntityType.Sheep:
					return protocol.pMapEntityType.SHEEP;

				case EntityType.Spider:
					return protocol.pMapEntityType.SPIDER;

				case EntityType.Zombie:
				case EntityType.ZombieBaby:
					return protocol.pMapEntityType.ZOMBIE;
				
				case EntityType.Item:
					return protocol.pMapEntityType.ITEM_ENTITY;
				
				case EntityType.Creeper:
					return protocol.pMapEntityType.CREEPER;
				
				case EntityType.Slime:
					return protocol.pMapEntityType.SLIME;
				
				case EntityType.Chick:
				case EntityType.Chicken:
					return protocol.pMapEntityType.CHICKEN;
				
				case EntityType.TNT:
					return protocol.pMapEntityType.PRIMED_TNT;
				
				case EntityType.Skeleton:
					return protocol.pMapEntityType.SKELETON;
				
				case EntityType.Arrow:
					return protocol.pMapEntityType.ARROW;
				
				case EntityType.Egg:
					return protocol.pMapEntityType.EGG;
				
				case EntityType.SplashPotion:
					return protocol.pMapEntityType.SPLASH_POTION;
				
				case EntityType.Lightning:
					return protocol.pMapEntityType.LIGHTNING;
				
				case EntityType.FallingBlock:
					return protocol.pMapEntityType.FALLING_BLOCK;
				
				case EntityType.Witch:
					return protocol.pMapEntityType.WITCH;
				
				case EntityType.Snowball:
					return protocol.pMapEntityType.SNOWBALL;
				
				case EntityType.Fireball:
					return protocol.pMapEntityType.FIREBALL;
				
				case EntityType.Blaze:
					return protocol.pMapEntityType.BLAZE;
				
				case EntityType.ZombiePigman:
				case EntityType.ZombiePigmanBaby:
					return protocol.pMapEntityType.ZOMBIE_PIGMAN;

				case EntityType.Enderman:
					return protocol.pMapEntityType.ENDERMAN;
				
				case EntityType.FishingHook:
					return protocol.pMapEntityType.FISHING_HOOK;
				
				case EntityType.Ocelot:
				case EntityType.OcelotKitten:
					return protocol.pMapEntityType.OCELOT;
				
				case EntityType.Silverfish:
					return protocol.pMapEntityType.SILVERFISH;
				
				case EntityType.IronGolem:
					return protocol.pMapEntityType.IRON_GOLEM;
				
				case EntityType.Wolf:
					return protocol.pMapEntityType.WOLF;
				
				case EntityType.GhastFireball:
					return protocol.pMapEntityType.FIREBALL;
				
				case EntityType.Ghast:
					return protocol.pMapEntityType.GHAST;
				
				case EntityType.MagmaCube:
					return protocol.pMapEntityType.MAGMA_CUBE;
				
				case EntityType.Camel:
				case EntityType.CamelBaby:
					return protocol.pMapEntityType.CAMEL;
				
				case EntityType.Goat:
				case EntityType.Goatling:
					return protocol.pMapEntityType.GOAT;
				
				case EntityType.Ostrich:
				case EntityType.OstrichBaby:
					return protocol.pMapEntityType.OSTRICH;
				
				case EntityType.Scorpion:
					return protocol.pMapEntityType.SCORPION;
				
				default:
					// The entity name is passed as the exception's parameter name.
					throw new ArgumentOutOfRangeException(type.ToString());
			}
		}

		/// <summary>
		/// The three task types after COMMUNITY map to the numbered UnknownPayableTask values; an
		/// unlisted type is logged and becomes None.
		/// </summary>
		public static RewardStoreItemType ToRewardStoreItemType(this protocol.pPayableTaskType type)
		{
			switch (type)
			{
				case protocol.pPayableTaskType.SPONSORED_VIDEO:
					return RewardStoreItemType.RewardedVideo;
				case protocol.pPayableTaskType.TWITTER_POST:
					return RewardStoreItemType.TwitterPost;
				case protocol.pPayableTaskType.TWITTER_FOLLOW:
					return RewardStoreItemType.TwitterFollow;
				case protocol.pPayableTaskType.FACEBOOK_POST:
					return RewardStoreItemType.FacebookPost;
				case protocol.pPayableTaskType.FACEBOOK_LIKE:
					return RewardStoreItemType.FacebookLike;
				case protocol.pPayableTaskType.YOUTUBE:
					return RewardStoreItemType.YoutubeSubscribe;
				case protocol.pPayableTaskType.COMMUNITY:
					return RewardStoreItemType.CommunitySiteVisit;
				case protocol.pPayableTaskType.PRICE_CHANGE_5_5_18:
					return RewardStoreItemType.UnknownPayableTask1;
				case protocol.pPayableTaskType.PRICE_CHANGE_31_5_18:
					return RewardStoreItemType.UnknownPayableTask2;
				case protocol.pPayableTaskType.ITEM_PANEL_UPDATE_27_7_18:
					return RewardStoreItemType.UnknownPayableTask3;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("type", type, null));
					return RewardStoreItemType.None;
			}
		}

		/// <summary>
		/// Guest, email and the social login map across; anything else is logged and becomes
		/// SessionType.None.
		/// </summary>
		public static SessionType ToSessionType(this protocol.pCredentialsType type)
		{
			switch (type)
			{
				case protocol.pCredentialsType.GUEST:
					return SessionType.Guest;
				case protocol.pCredentialsType.FACEBOOK:
					return SessionType.Facebook;
				case protocol.pCredentialsType.EMAIL:
					return SessionType.Email;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("type", type, null));
					return SessionType.None;
			}
		}
	}
}
