using System.Linq;
using GameServer;
using Planet.Service.Tools;
using Planet.Controller.Entity;
using Planet.Controller.Game;
using Planet.Controller.Game.HUD;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Options;
using protocol;
using UnityEngine;
using Xunit;
using Zenject;
using static Planet.Tests.GameHarness;

namespace Planet.Tests.Rooms
{
	public class OwnedRoomsTests
	{
		private const string Menu = "UIRoot/MainMenu/MainMenu(Clone)/";
		private const string Rooms = "UIRoot/MainMenu/OwnedRooms(Clone)/";
		private const string Create = Rooms + "Background/InnerBackground/CreatePartial/";
		/// <summary>
		/// Item and block id of the pumpkin, compared both with inventory items and with server
		/// blocks.
		/// </summary>
		private const byte Pumpkin = 86;

		[Fact]
		public void PlayerCreatesARoomFromTheMenuAndPlaysInIt()
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				OpenOwnedRooms(container);
				Click(Rooms + "Background/Tabs/OwnMapsButton");
				RunFrames(5);
				Click(Rooms + "Background/InnerBackground/OwnMapsPartial/ActionButton");
				RunFrames(5);

				// Creative, open to all, changed by the owner only.
				Click(Create + "GameModeDropDown");
				// Items are picked by position. Per the asserts below, game mode 1 is creative,
				// access 2 is all and modify 0 is owner.
				Click(GameObject.Find(Create + "GameModeDropDown/Items/Background/Grey/LightGrey/List").transform.GetChild(1).gameObject);
				Click(Create + "AccessDropDown");
				Click(GameObject.Find(Create + "AccessDropDown/Items/Background/Grey/LightGrey/List").transform.GetChild(2).gameObject);
				Click(Create + "ModifyDropDown");
				Click(GameObject.Find(Create + "ModifyDropDown/Items/Background/Grey/LightGrey/List").transform.GetChild(0).gameObject);
				GameObject.Find(Create + "NameInput").GetComponent<UIInput>().value = "My Room";
				Click(Create + "CreateButton");

				var map = container.Resolve<IMap>();
				// IsOwnedRoom tells the created room apart from any other map being ready.
				Assert.True(RunUntil(() => map.Ready && map.IsOwnedRoom, 30), "the created room was not joined");
				lock (Server.World.Sync)
				{
					// Single also fails if the player were in more than one room.
					var room = Server.World.Rooms.Values.Single(r => r.Players.Any(p => p.Account.Id == account.PlayerId));
					var owned = RoomHandlers.Find(room.Id);
					Assert.Equal(account.PlayerId, owned.OwnerId);
					Assert.Equal("My Room", owned.Name);
					Assert.Equal(pGameMode.CREATIVE, room.GameMode);
					Assert.Equal(pMapPrivilege.ALL, owned.JoinPrivilege);
					Assert.Equal(pMapPrivilege.OWNER, owned.EditPrivilege);
				}
				Assert.Equal(account.PlayerId, map.RoomOwnerId);

				// The owner takes a pumpkin from the creative inventory (as a tap on it in the inventory
				// window does; its palette is not laid out here), puts it on the ground ahead and breaks it.
				var hud = container.Resolve<ICreativeHUDController>();
				Assert.True(RunUntil(() => hud.IsShown, 30), "no HUD");
				RunFrames(40);
				var hand = container.Resolve<IPlayerController>();
				// Empty slots and slots without an item are skipped by the null checks.
				hand.SetCurrentItemSlot(System.Array.FindIndex(hand.InventoryController.Inventory.MainInventory, s => s?.Item?.Id == Pumpkin));
				// The cell at ground height that a build straight ahead should fill.
				var ahead = Column.Index(8, Room.GroundHeight, 9);
				var roomId = map.RoomId;
				// The dig below is given the same look, so it aims at the cell just built.
				hand.Look(new Vector3(50, 0, 0));
				RunFrames(5);
				var blocks = container.Resolve<IBlockInteractionController>();
				// The screen centre stands in for a tap straight ahead.
				var finger = new Vector2(Screen.width / 2f, Screen.height / 2f);
				Assert.Equal(ProcessBlockResult.Success, blocks.Build(finger, out _));
				Assert.True(RunUntil(() => Digging.ServerBlock(roomId, 0, 0, ahead) == Pumpkin, 10), "the put block is not on the server");
				Assert.Equal(ProcessBlockResult.Success, Digging.Dig(container, new Vector3(50, 0, 0)));
				// A block value of 0 is expected once the block is broken.
				Assert.True(RunUntil(() => Digging.ServerBlock(roomId, 0, 0, ahead) == 0, 10), "the broken block is still on the server");
			}
			finally
			{
				Server.Stop();
			}
		}

		/// <summary>Access narrowed to the owner after modify was set to all: the room keeps what the modify drop-down shows.</summary>
		[Fact]
		public void NarrowingTheAccessNarrowsTheSavedModifyPrivilege()
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				OpenOwnedRooms(container);
				Click(Rooms + "Background/Tabs/OwnMapsButton");
				RunFrames(5);
				Click(Rooms + "Background/InnerBackground/OwnMapsPartial/ActionButton");
				RunFrames(5);

				Click(Create + "AccessDropDown");
				// Access is first set to all (item 2) and modify to item 2. Narrowing access to
				// owner (item 0) must then narrow modify too.
				Click(GameObject.Find(Create + "AccessDropDown/Items/Background/Grey/LightGrey/List").transform.GetChild(2).gameObject);
				Click(Create + "ModifyDropDown");
				Click(GameObject.Find(Create + "ModifyDropDown/Items/Background/Grey/LightGrey/List").transform.GetChild(2).gameObject);
				Click(Create + "AccessDropDown");
				Click(GameObject.Find(Create + "AccessDropDown/Items/Background/Grey/LightGrey/List").transform.GetChild(0).gameObject);
				GameObject.Find(Create + "NameInput").GetComponent<UIInput>().value = "Mine";
				Click(Create + "CreateButton");

				OwnedRoom owned = null;
				// Find gives null for rooms without an owner record, hence the null check on r.
				Assert.True(RunUntil(() => { lock (Server.World.Sync) return (owned = Server.World.Rooms.Keys.Select(RoomHandlers.Find).FirstOrDefault(r => r?.OwnerId == account.PlayerId)) != null; }, 30), "no room was created");
				Assert.Equal(pMapPrivilege.OWNER, owned.JoinPrivilege);
				Assert.Equal(pMapPrivilege.OWNER, owned.EditPrivilege);
			}
			finally
			{
				Server.Stop();
			}
		}

		[Fact]
		public void AFriendsRoomIsJoinedFromTheFriendsRoomsAndThenListedUnderRecent()
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				Room room;
				lock (Server.World.Sync)
				{
					var bob = Server.World.CreateAccount(pCredentialsType.GUEST);
					bob.Nickname = "Bobby";
					// Both joining and editing are limited to friends, so the room lists only
					// after the friendship below.
					room = RoomHandlers.Create(bob, "Bobs place", pGameMode.CREATIVE, RoomHandlers.Templates[0].id, pMapPrivilege.FRIENDS, pMapPrivilege.FRIENDS);
					var player = Server.World.Accounts[account.PlayerId];
					FriendHandlers.Invite(bob, player, 0);
					FriendHandlers.Answer(player, bob.Id, true, 0);
				}

				// The friends' rooms show the game mode of the last mode tab.
				OpenOwnedRooms(container);
				// The creative tab is chosen first, so the friends' list shows the creative mode
				// of Bobby's room.
				Click(Rooms + "Background/Tabs/CreativeButton");
				Click(Rooms + "Background/Tabs/FriendsRoomsButton");
				const string friendsRoom = Rooms + "Background/InnerBackground/FriendsRoomsPartial/List/ScrollView/Container/Bobs place";
				Assert.True(RunUntil(() => GameObject.Find(friendsRoom) != null, 10), "the friend's room is not listed");
				Click(friendsRoom);
				var map = container.Resolve<IMap>();
				Assert.True(RunUntil(() => map.Ready && map.IsOwnedRoom, 30), "the room was not joined");
				lock (Server.World.Sync)
				{
					Assert.Contains(room.Players, p => p.Account.Id == account.PlayerId);
				}

				// Back in the rooms window, the room is among the recent rooms.
				var hud = container.Resolve<ICreativeHUDController>();
				Assert.True(RunUntil(() => hud.IsShown, 30), "no HUD");
				RunFrames(40);
				Click("UIRoot/Game/HUD/TopButtons(Clone)/MenuButton");
				GameObject menu = null;
				Assert.True(RunUntil(() => (menu = Shown("UIRoot/Game/Windows", "GameMenu")) != null, 10), "no game menu");
				Click(menu.transform.Find("Content/9.QuitButton").gameObject);
				GameObject like = null;
				Assert.True(RunUntil(() => (like = Shown("UIRoot/ModalWindowsPanel", "DialogWindow")) != null, 10), "no like question");
				// The quit asks whether the room was liked; the answer doesn't matter here.
				Click(like.transform.Find("NegativeButton").gameObject);
				var state = container.Resolve<IToolsService>().ApplicationStateManager;
				// Requires both that the map is left and that the rooms window is back.
				Assert.True(RunUntil(() => !state.IsOnMap() && GameObject.Find(Rooms + "Background/Tabs/RecentRoomsButton") != null, 30), "not back at the rooms");
				RunFrames(40);
				Click(Rooms + "Background/Tabs/RecentRoomsButton");
				Assert.True(RunUntil(() => GameObject.Find(Rooms + "Background/InnerBackground/RecentRoomsPartial/List/ScrollView/Container/Bobs place") != null, 10), "the room is not among the recent rooms");
			}
			finally
			{
				Server.Stop();
			}
		}

		[Theory]
		[InlineData(pMapPrivilege.OWNER, false, ProcessBlockResult.EditMapForbidden)]
		[InlineData(pMapPrivilege.FRIENDS, false, ProcessBlockResult.EditMapAllowedOnlyForFriends)]
		[InlineData(pMapPrivilege.FRIENDS, true, ProcessBlockResult.Success)]
		public void OnlyPlayersTheEditPrivilegeNamesChangeAnotherOwnersRoom(pMapPrivilege edit, bool friend, ProcessBlockResult expected)
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				Room room;
				lock (Server.World.Sync)
				{
					var bob = Server.World.CreateAccount(pCredentialsType.GUEST);
					bob.Nickname = "Bobby";
					// Anyone may join; only the edit privilege differs between the cases.
					room = RoomHandlers.Create(bob, "Bobs place", pGameMode.CREATIVE, RoomHandlers.Templates[0].id, pMapPrivilege.ALL, edit);
					if (friend)
					{
						var player = Server.World.Accounts[account.PlayerId];
						FriendHandlers.Invite(bob, player, 0);
						FriendHandlers.Answer(player, bob.Id, true, 0);
					}
				}

				// Joined from the creative rooms list.
				OpenOwnedRooms(container);
				Click(Rooms + "Background/Tabs/CreativeButton");
				const string item = Rooms + "Background/InnerBackground/Lists/FirstList/ScrollView/Container/Bobs place";
				Assert.True(RunUntil(() => GameObject.Find(item) != null, 10), "the room is not listed");
				Click(item);
				var map = container.Resolve<IMap>();
				Assert.True(RunUntil(() => map.Ready && map.IsOwnedRoom, 30), "the room was not joined");
				var hud = container.Resolve<ICreativeHUDController>();
				Assert.True(RunUntil(() => hud.IsShown, 30), "no HUD");
				RunFrames(40);

				Assert.Equal(expected, Digging.DigBelow(container));
				// The waits differ between the cases: a short one suffices where the block must
				// stay, a longer one where it must go.
				var broken = RunUntil(() => Digging.ServerBlock(room.Id, 0, 0, Digging.SpawnGroundIndex) == 0, friend ? 10 : 1);
				Assert.Equal(expected == ProcessBlockResult.Success, broken);
			}
			finally
			{
				Server.Stop();
			}
		}

		/// <summary>Picks the owned-rooms mode in the main menu's mode list.</summary>
		private static void OpenOwnedRooms(DiContainer container)
		{
			ChooseMode(container, GlobalGameType.OwnedRooms);
			// The result is ignored; a missing window makes the caller's next click fail instead.
			RunUntil(() => GameObject.Find(Rooms + "Background/Tabs/OwnMapsButton") != null, 10);
		}
	}
}
