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
		public static string ConvertToString(this protocol.pChunkPosition chunkPosition)
		{
			return string.Format("chunkPosition [x:{0}; z:{1}]", chunkPosition.x, chunkPosition.z);
		}

		public static string ConvertToString(this protocol.pMapPosition mapPosition)
		{
			return string.Format("chunkPosition [x:{0}; z:{1}] localPosition [x:{2}; y:{3}; z:{4}] rotation:{5}:{6}", mapPosition.chunk_position.x, mapPosition.chunk_position.z, mapPosition.x, mapPosition.y, mapPosition.z, mapPosition.pitch, mapPosition.yaw);
		}

		public static string ConvertToString(this protocol.pUser userInfo)
		{
			return string.Format("userId:{0}; nickname:{1}", userInfo.id, userInfo.nickname);
		}

		/// <summary>
		/// Marks the room as having no owner by setting owner_id to long.MinValue, which no real
		/// user id is expected to match. A zero id is also replaced with long.MinValue; any other
		/// id is kept. The same instance is modified and returned.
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
		/// The owner always has edit rights. Others are refused under PRIVILEGE_ONLY_ME, and under
		/// PRIVILEGE_FRIENDS_ONLY unless their friendship with the owner is Approved. Every other
		/// privilege value grants access.
		/// </summary>
		public static bool IsEditPrivilegeGranted(this protocol.pRoom room, long forUserId, FriendshipStatus ownerFriendshipStatus)
		{
			if (room.owner_id != forUserId)
			{
				if (room.edit_privilege == protocol.pMapPrivilege.PRIVILEGE_ONLY_ME)
				{
					return false;
				}
				if (room.edit_privilege == protocol.pMapPrivilege.PRIVILEGE_FRIENDS_ONLY && ownerFriendshipStatus != FriendshipStatus.Approved)
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Same rule as IsEditPrivilegeGranted, but checks join_privilege instead of
		/// edit_privilege.
		/// </summary>
		public static bool IsJoinMapPrivilegeGranted(this protocol.pRoom room, long forUserId, FriendshipStatus ownerFriendshipStatus)
		{
			if (room.owner_id != forUserId)
			{
				if (room.join_privilege == protocol.pMapPrivilege.PRIVILEGE_ONLY_ME)
				{
					return false;
				}
				if (room.join_privilege == protocol.pMapPrivilege.PRIVILEGE_FRIENDS_ONLY && ownerFriendshipStatus != FriendshipStatus.Approved)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Slot 0 of item_stacks is skipped and the remaining stacks are returned in order. With 5
		/// stacks the result holds indexes 1 to 4. With one stack or none, null is returned, never
		/// an empty list, so callers must check for null.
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
		/// Throws for any block entity type without a case here, so a new protocol value needs a
		/// case added.
		/// </summary>
		public static TileEntityType ToTileEntityType(this protocol.pBlockEntityType blockEntityType)
		{
			switch (blockEntityType)
			{
				case protocol.pBlockEntityType.BLOCK_ENTITY_CAULDRON:
					return TileEntityType.Cauldron;
				case protocol.pBlockEntityType.BLOCK_ENTITY_SIGN:
					return TileEntityType.Sign;
				case protocol.pBlockEntityType.BLOCK_ENTITY_DISPENSER:
					return TileEntityType.Dispenser;
				case protocol.pBlockEntityType.BLOCK_ENTITY_DROPPER:
					return TileEntityType.Dropper;
				case protocol.pBlockEntityType.BLOCK_ENTITY_CHEST:
					return TileEntityType.Chest;
				case protocol.pBlockEntityType.BLOCK_ENTITY_FURNACE:
					return TileEntityType.Furnace;
				case protocol.pBlockEntityType.BLOCK_ENTITY_BREWING:
					return TileEntityType.Brewing;
				default:
					throw new ArgumentOutOfRangeException("blockEntityType", blockEntityType, null);
			}
		}
		
		/// <summary>
		/// Unknown values are logged rather than thrown and fall back to RentChunk, so a new
		/// protocol product silently becomes a chunk rental.
		/// </summary>
		public static ClientProductType ToClientProductType(this protocol.pProductType productType)
		{
			switch (productType)
			{
				case protocol.pProductType.PRODUCT_TYPE_REMOVE_ADS:
					return ClientProductType.RemoveAds;
				case protocol.pProductType.PRODUCT_TYPE_SKIN:
					return ClientProductType.Skin;
				case protocol.pProductType.PRODUCT_TYPE_ITEM:
					return ClientProductType.Item;
				case protocol.pProductType.PRODUCT_TYPE_PACK:
					return ClientProductType.Pack;
				// PRODUCT_TYPE_BUY_CHUNK and RentChunk are the same product. ToProductType maps it
				// back the same way.
				case protocol.pProductType.PRODUCT_TYPE_BUY_CHUNK:
					return ClientProductType.RentChunk;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("productType", productType, null));
					return ClientProductType.RentChunk;
			}
		}
		
		/// <summary>
		/// Throws on any mode other than creative or survival.
		/// </summary>
		public static GameType ToGameType(this protocol.pGameMode gameMode)
		{
			switch (gameMode)
			{
				case protocol.pGameMode.GAME_MODE_CREATIVE:
					return GameType.Creative;
				case protocol.pGameMode.GAME_MODE_SURVIVAL:
					return GameType.Survival;
				default:
					throw new ArgumentOutOfRangeException("gameMode", gameMode, null);
			}
		}
		
		/// <summary>
		/// Unknown list types are logged and treated as Newest.
		/// </summary>
		public static OwnedRoomsFilter ToOwnedRoomsFilter(this protocol.pRoomListType roomListType)
		{
			switch (roomListType)
			{
				case protocol.pRoomListType.ROOM_LIST_OWNED:
					return OwnedRoomsFilter.OwnMaps;
				case protocol.pRoomListType.ROOM_LIST_FRIENDS:
					return OwnedRoomsFilter.Friends;
				case protocol.pRoomListType.ROOM_LIST_TOP_RATED:
					return OwnedRoomsFilter.ByLikes;
				case protocol.pRoomListType.ROOM_LIST_BY_ONLINE:
					return OwnedRoomsFilter.ByOnline;
				case protocol.pRoomListType.ROOM_LIST_NEWEST:
					return OwnedRoomsFilter.Newest;
				case protocol.pRoomListType.ROOM_LIST_RECENT:
					return OwnedRoomsFilter.Recent;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("roomListType", roomListType, null));
					return OwnedRoomsFilter.Newest;
			}
		}

		public static protocol.pItem ToPItem(this BlockData blockData)
		{
			protocol.pItem item = new protocol.pItem();
			item.type = (int)blockData.Id;
			// Metadata is cast to int unchanged, with no range check.
			item.metadata = (int)blockData.Metadata;

			return item;
		}

		public static protocol.pItem ToPItem(this ItemStack itemStack)
		{
			protocol.pItem item = new protocol.pItem();
			item.type = (int)itemStack.Item.Id;
			item.metadata = (int)itemStack.ItemDamage;

			return item;
		}

		public static protocol.pProductType ToProductType(this ClientProductType type)
		{
			switch (type)
			{
				case ClientProductType.RemoveAds:
					return protocol.pProductType.PRODUCT_TYPE_REMOVE_ADS;
				case ClientProductType.Pack:
					return protocol.pProductType.PRODUCT_TYPE_PACK;
				case ClientProductType.Skin:
					return protocol.pProductType.PRODUCT_TYPE_SKIN;
				case ClientProductType.Item:
					return protocol.pProductType.PRODUCT_TYPE_ITEM;
				case ClientProductType.RentChunk:
					return protocol.pProductType.PRODUCT_TYPE_BUY_CHUNK;
				// Unknown client types are logged and sent as PRODUCT_TYPE_PACK, so they do not
				// round-trip.
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("type", type, null));
					return protocol.pProductType.PRODUCT_TYPE_PACK;
			}
		}

		/// <summary>
		/// Baby and adult variants map to one protocol type, so this conversion cannot be reversed
		/// exactly. Any type without a case throws.
		/// </summary>
		public static protocol.pMapEntityType ToPType(this EntityType type)
		{
			switch (type)
			{
				case EntityType.Rabbit:
				case EntityType.RabbitChild:
					return protocol.pMapEntityType.MAP_ENTITY_RABBIT;
				
				case EntityType.Calf:
				case EntityType.Cow:
					return protocol.pMapEntityType.MAP_ENTITY_COW;

				case EntityType.Pig:
				case EntityType.Piglet:
					return protocol.pMapEntityType.MAP_ENTITY_PIG;

				case EntityType.Lamb:
				case EntityType.Sheep:
					return protocol.pMapEntityType.MAP_ENTITY_SHEEP;

				case EntityType.Spider:
					return protocol.pMapEntityType.MAP_ENTITY_SPIDER;

				case EntityType.Zombie:
				case EntityType.ZombieBaby:
					return protocol.pMapEntityType.MAP_ENTITY_ZOMBIE;
				
				case EntityType.Item:
					return protocol.pMapEntityType.MAP_ENTITY_ITEM;
				
				case EntityType.Creeper:
					return protocol.pMapEntityType.MAP_ENTITY_CREEPER;
				
				case EntityType.Slime:
					return protocol.pMapEntityType.MAP_ENTITY_SLIME;
				
				case EntityType.Chick:
				case EntityType.Chicken:
					return protocol.pMapEntityType.MAP_ENTITY_CHICKEN;
				
				case EntityType.TNT:
					return protocol.pMapEntityType.MAP_ENTITY_TNT;
				
				case EntityType.Skeleton:
					return protocol.pMapEntityType.MAP_ENTITY_SKELETON;
				
				case EntityType.Arrow:
					return protocol.pMapEntityType.MAP_ENTITY_ARROW;
				
				case EntityType.Egg:
					return protocol.pMapEntityType.MAP_ENTITY_EGG;
				
				case EntityType.SplashPotion:
					return protocol.pMapEntityType.MAP_ENTITY_SPLASH_POTION;
				
				case EntityType.Lightning:
					return protocol.pMapEntityType.MAP_ENTITY_LIGHTNING;
				
				case EntityType.FallingBlock:
					return protocol.pMapEntityType.MAP_ENTITY_FALLING_BLOCK;
				
				case EntityType.Witch:
					return protocol.pMapEntityType.MAP_ENTITY_WITCH;
				
				case EntityType.Snowball:
					return protocol.pMapEntityType.MAP_ENTITY_SNOWBALL;
				
				case EntityType.Fireball:
					return protocol.pMapEntityType.MAP_ENTITY_FIREBALL;
				
				case EntityType.Blaze:
					return protocol.pMapEntityType.MAP_ENTITY_BLAZE;
				
				case EntityType.ZombiePigman:
				case EntityType.ZombiePigmanBaby:
					return protocol.pMapEntityType.MAP_ENTITY_ZOMBIE_PIG;

				case EntityType.Enderman:
					return protocol.pMapEntityType.MAP_ENTITY_ENDERMAN;
				
				case EntityType.FishingHook:
					return protocol.pMapEntityType.MAP_ENTITY_FISHING_ROD;
				
				case EntityType.Ocelot:
				case EntityType.OcelotKitten:
					return protocol.pMapEntityType.MAP_ENTITY_CAT;
				
				case EntityType.Silverfish:
					return protocol.pMapEntityType.MAP_ENTITY_SILVERFISH;
				
				case EntityType.IronGolem:
					return protocol.pMapEntityType.MAP_ENTITY_IRON_GOLEM;
				
				case EntityType.Wolf:
					return protocol.pMapEntityType.MAP_ENTITY_WOLF;
				
				// Both Fireball and GhastFireball map to MAP_ENTITY_FIREBALL.
				case EntityType.GhastFireball:
					return protocol.pMapEntityType.MAP_ENTITY_FIREBALL;
				
				case EntityType.Ghast:
					return protocol.pMapEntityType.MAP_ENTITY_GHAST;
				
				case EntityType.MagmaCube:
					return protocol.pMapEntityType.MAP_ENTITY_MAGMA_CUBE;
				
				case EntityType.Camel:
				case EntityType.CamelBaby:
					return protocol.pMapEntityType.MAP_ENTITY_CAMEL;
				
				case EntityType.Goat:
				case EntityType.Goatling:
					return protocol.pMapEntityType.MAP_ENTITY_GOAT;
				
				case EntityType.Ostrich:
				case EntityType.OstrichBaby:
					return protocol.pMapEntityType.MAP_ENTITY_OSTRICH;
				
				case EntityType.Scorpion:
					return protocol.pMapEntityType.MAP_ENTITY_SCORPION;
				
				default:
					throw new ArgumentOutOfRangeException(type.ToString());
			}
		}

		/// <summary>
		/// Unknown task types are logged and return None instead of throwing.
		/// </summary>
		public static RewardStoreItemType ToRewardStoreItemType(this protocol.pPayableTaskType type)
		{
			switch (type)
			{
				case protocol.pPayableTaskType.PAYABLE_TASK_REWARDED_VIDEO:
					return RewardStoreItemType.RewardedVideo;
				case protocol.pPayableTaskType.PAYABLE_TASK_TWITTER_POST:
					return RewardStoreItemType.TwitterPost;
				case protocol.pPayableTaskType.PAYABLE_TASK_TWITTER_FOLLOW:
					return RewardStoreItemType.TwitterFollow;
				case protocol.pPayableTaskType.PAYABLE_TASK_FACEBOOK_POST:
					return RewardStoreItemType.FacebookPost;
				case protocol.pPayableTaskType.PAYABLE_TASK_FACEBOOK_LIKE:
					return RewardStoreItemType.FacebookLike;
				case protocol.pPayableTaskType.PAYABLE_TASK_YOUTUBE_SUBSCRIBE:
					return RewardStoreItemType.YoutubeSubscribe;
				case protocol.pPayableTaskType.PAYABLE_TASK_COMMUNITY_SITE_VISIT:
					return RewardStoreItemType.CommunitySiteVisit;
				case protocol.pPayableTaskType.PAYABLE_TASK_PRICE_CHANGE_5_5_18:
					return RewardStoreItemType.UnknownPayableTask1;
				case protocol.pPayableTaskType.PAYABLE_TASK_PRICE_CHANGE_31_5_18:
					return RewardStoreItemType.UnknownPayableTask2;
				case protocol.pPayableTaskType.PAYABLE_TASK_ITEM_PANEL_UPDATE_27_7_18:
					return RewardStoreItemType.UnknownPayableTask3;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("type", type, null));
					return RewardStoreItemType.None;
			}
		}

		/// <summary>
		/// Unknown credential types are logged and return None.
		/// </summary>
		public static SessionType ToSessionType(this protocol.pCredentialsType type)
		{
			switch (type)
			{
				case protocol.pCredentialsType.CREDENTIALS_GUEST:
					return SessionType.Guest;
				case protocol.pCredentialsType.CREDENTIALS_FACEBOOK:
					return SessionType.Facebook;
				case protocol.pCredentialsType.CREDENTIALS_EMAIL:
					return SessionType.Email;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException("type", type, null));
					return SessionType.None;
			}
		}
	}
}
