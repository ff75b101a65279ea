/*
 * Checks chunk renting in the online game against the in-process game server: renting the chunk
 * the player stands on and naming it, renewing it from the rented chunks list, and digging in a
 * chunk another account rents. Each test boots the game, sets the server's world up directly under
 * its Sync lock, joins the rentable creative room through the menu, then drives the UI by clicking
 * object paths and reads the result back from both the client and the server. Every test stops the
 * server in its finally block, so a failed assert leaves no server running into the next test.
 */
using System;
using System.Linq;
using GameServer;
using Planet.Controller.Game;
using Planet.Controller.Game.RentChunk;
using Planet.Controller.Game.HUD;
using Planet.Controller.Store;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Xunit;
using Zenject;
using static Planet.Tests.GameHarness;

namespace Planet.Tests.Rooms
{
	public class RentTests
	{
		private const string Windows = "UIRoot/Game/Windows/";
		private const string RentWindow = Windows + "RentChunkWindow(Clone)/Background/";
		private const string Modal = "UIRoot/ModalWindowsPanel";
		/// <summary>
		/// The server room whose chunks these tests read and rent; the map joined through the
		/// rentable creative mode is expected to be this room.
		/// </summary>
		private const long RentableRoom = 1;

		[Fact]
		public void PlayerRentsTheChunkItStandsOnAndTitlesIt()
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				GiveCoins(account.PlayerId, 50);
				var map = JoinRentableRoom(container);
				var sent = 0;
				// Counts the rent window's rent requests: the unaffordable request must raise
				// none, and the paid one exactly one.
				container.Resolve<IRentChunkWindowController>().RentChunksClicked += (d, c) => sent++;

				OpenRentWindow();
				Assert.True(RunUntil(() => GameObject.Find(RentWindow + "Map/Buttons/(0, 0)") != null, 10), "no chunk map in the rent window");
				Click(RentWindow + "Map/Buttons/(0, 0)");
				Assert.StartsWith($"Price: {RentHandlers.DailyRentPrice} /", GameObject.Find(RentWindow + "PriceLegend").GetComponent<UILabel>().text);

				// The days offered are those the 50 coins pay for. Asking for 30 sends nothing: with the
				// store in this flavour the game opens it for the missing coins (the insufficient-funds
				// message is for builds without it), and the unpaid purchase fails.
				var days = RentDays();
				Assert.Equal("5", days.Find("TextInput").GetComponent<UIInput>().value);
				days.Find("TextInput").GetComponent<UIInput>().value = "30";
				Click(days.Find("PositiveButton").gameObject);
				var store = container.Resolve<IStoreController>();
				Assert.True(store.IsShown, "the store was not opened for the missing coins");
				Assert.Equal(0, sent);
				GameObject error = null;
				// The window is captured inside the condition, so the same object that was found
				// is the one clicked.
				Assert.True(RunUntil(() => (error = Shown(Modal, "MessageWindow")) != null, 10), "no purchase error");
				Click(error.transform.Find("NegativeButton").gameObject);
				Click("UIRoot/Shared/Store(Clone)/BottomPanel/BackButton");
				Assert.True(RunUntil(() => GameObject.Find(RentWindow + "RentButton") != null, 10), "not back at the rent window");

				// A fresh days window offers the affordable 5 days again; confirming them spends
				// all 50 coins, which is checked below.
				Click(RentDays().Find("PositiveButton").gameObject);
				var chunk = new ChunkKey(0, 0);
				// The client's rent status changes only once the server's reply arrives, so it is
				// polled rather than read once.
				Assert.True(RunUntil(() => map.GetChunk(new Vector2i(0, 0)).RentStatus == ChunkRentStatus.RentedByCurrentPlayer, 10), "the chunk is not the player's");
				// The server's world is read under its Sync lock, as every server access in these
				// tests is.
				lock (Server.World.Sync)
				{
					Assert.Equal(account.PlayerId, RentHandlers.Find(RentableRoom, chunk).RenterId);
					Assert.Equal(0, Server.World.Accounts[account.PlayerId].Coins);
				}
				Assert.Equal(1, sent);

				// The rented chunks list names it on the server.
				Assert.True(RunUntil(() => Shown(Modal, "DialogWindow") != null, 10), "no rent succeeded dialog");
				Click(Shown(Modal, "DialogWindow").transform.Find("NegativeButton").gameObject);
				Click(RentWindow + "ChunkListButton");
				Assert.True(RunUntil(() => GameObject.Find(Windows + "RentedChunksList/List/ScrollView/Container/0:0/Rename") != null, 10), "the chunk is not listed");
				Click(Windows + "RentedChunksList/List/ScrollView/Container/0:0/Rename");
				RunFrames(2);
				var input = Shown(Modal, "InputWindow").transform;
				input.Find("TextInput").GetComponent<UIInput>().value = "Home";
				Click(input.Find("PositiveButton").gameObject);
				// The lock is taken inside the condition, once per poll.
				Assert.True(RunUntil(() => { lock (Server.World.Sync) return RentHandlers.Find(RentableRoom, chunk).Title == "Home"; }, 10), "the title did not reach the server");
			}
			finally
			{
				Server.Stop();
			}
		}

		[Fact]
		public void CoinsArrivingWhileARenewalsDaysAreChosenLeaveTheRenewalItsOwn()
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				var chunk = new ChunkKey(0, 0);
				lock (Server.World.Sync)
				{
					// The chunk is rented on the server before the client joins, so it is in the
					// list at once. GiveCoins then sets the balance to 50 rather than adding to
					// it, so whatever this rent did to the coins does not matter.
					RentHandlers.Rent(Server.World.Accounts[account.PlayerId], Server.World.Rooms[RentableRoom], chunk, 5);
				}
				GiveCoins(account.PlayerId, 50);
				JoinRentableRoom(container);
				// The end date before renewing; the renewal must move it by exactly the 5 days
				// confirmed.
				DateTime until;
				lock (Server.World.Sync)
				{
					until = RentHandlers.Find(RentableRoom, chunk).Until;
				}
				var sentByRentWindow = 0;
				container.Resolve<IRentChunkWindowController>().RentChunksClicked += (d, c) => sentByRentWindow++;

				// The rented chunks list, reached from the rent window, renews the chunk: its days window
				// offers the 5 days the 50 coins pay for.
				OpenRentWindow();
				Assert.True(RunUntil(() => GameObject.Find(RentWindow + "ChunkListButton") != null, 10), "no chunk list button in the rent window");
				Click(RentWindow + "ChunkListButton");
				Assert.True(RunUntil(() => GameObject.Find(Windows + "RentedChunksList/List/ScrollView/Container/0:0/Rent") != null, 10), "the chunk is not listed");
				Click(Windows + "RentedChunksList/List/ScrollView/Container/0:0/Rent");
				GameObject days = null;
				Assert.True(RunUntil(() => (days = Shown(Modal, "Slider")) != null, 10), "no renewal days window");
				Assert.Equal("5", days.transform.Find("TextInput").GetComponent<UIInput>().value);

				// Coins arriving meanwhile are no business of the closed rent window: the days confirmed
				// renew the listed chunk.
				GiveCoins(account.PlayerId, 100);
				// Waits until the client sees the new balance, so the coins have arrived before
				// the days are confirmed.
				Assert.True(RunUntil(() => account.Coins == 100, 10), "the coins did not arrive");
				Click(days.transform.Find("PositiveButton").gameObject);
				// 100 - 50 = 50 left: the renewal charged the 5 days chosen when the player had 50
				// coins (5 days cost 50 in the first test), and did not take the days from the new
				// balance.
				Assert.True(RunUntil(() => { lock (Server.World.Sync) return Server.World.Accounts[account.PlayerId].Coins == 50; }, 10), "the renewal was not paid");
				lock (Server.World.Sync)
				{
					Assert.Equal(until.AddDays(5), RentHandlers.Find(RentableRoom, chunk).Until);
				}
				// The renewal went through the list's own request, not the rent window's.
				Assert.Equal(0, sentByRentWindow);
			}
			finally
			{
				Server.Stop();
			}
		}

		[Theory]
		[InlineData(false, ProcessBlockResult.RentedChunk)]
		[InlineData(true, ProcessBlockResult.Success)]
		public void AChunkRentedByAnotherIsChangedOnlyByFriendsHeLets(bool friendLetsEdit, ProcessBlockResult expected)
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				lock (Server.World.Sync)
				{
					// Another account, made only on the server, rents the chunk under the player's
					// spawn.
					var bob = Server.World.CreateAccount(pCredentialsType.GUEST);
					bob.Nickname = "Bobby";
					RentHandlers.Rent(bob, Server.World.Rooms[RentableRoom], new ChunkKey(0, 0), 5);
					if (friendLetsEdit)
					{
						var player = Server.World.Accounts[account.PlayerId];
						// An invitation with the chunk-edit permission, accepted by the player, is
						// what lets the player dig in that account's chunk.
						FriendHandlers.Invite(bob, player, FriendHandlers.AllowChunkEdit);
						FriendHandlers.Answer(player, bob.Id, true, FriendHandlers.AllowChunkEdit);
					}
				}
				var map = JoinRentableRoom(container);
				// Checked before digging, so the expected result depends only on the permission.
				Assert.Equal(ChunkRentStatus.RentedByOtherPlayer, map.GetChunk(new Vector2i(0, 0)).RentStatus);

				Assert.Equal(expected, Digging.DigBelow(container));
				// When no break is expected, the short wait only gives a wrongly allowed change
				// time to reach the server.
				var broken = RunUntil(() => Digging.ServerBlock(RentableRoom, 0, 0, Digging.SpawnGroundIndex) == 0, friendLetsEdit ? 10 : 1);
				Assert.Equal(friendLetsEdit, broken);
			}
			finally
			{
				Server.Stop();
			}
		}

		/// <summary>The rent window, opened from the game menu as the player opens it.</summary>
		private static void OpenRentWindow()
		{
			Click("UIRoot/Game/HUD/TopButtons(Clone)/MenuButton");
			GameObject menu = null;
			// The menu is captured inside the condition for the click that follows.
			Assert.True(RunUntil(() => (menu = Shown("UIRoot/Game/Windows", "GameMenu")) != null, 10), "no game menu");
			Click(menu.transform.Find("Content/3.BuyChunkButton").gameObject);
		}

		/// <summary>The rent button's days window, once shown.</summary>
		private static Transform RentDays()
		{
			Click(RentWindow + "RentButton");
			GameObject days = null;
			Assert.True(RunUntil(() => (days = Shown(Modal, "Slider")) != null, 10), "no rent days window");
			return days.transform;
		}

		/// <summary>The server tells the client the account's coins, as after a purchase.</summary>
		private static void GiveCoins(long accountId, long coins)
		{
			lock (Server.World.Sync)
			{
				var account = Server.World.Accounts[accountId];
				account.Coins = coins;
				// The account update is sent to the player's session while the lock is held; the
				// frames after it let the client take it in.
				account.Session.Send(Events.UserAccountUpdated(account));
			}
			RunFrames(5);
		}

		/// <summary>Picks the creative mode with rented chunks in the main menu and waits for the HUD.</summary>
		internal static IMap JoinRentableRoom(DiContainer container)
		{
			// Waits first for the map data and then for the HUD, since the HUD shows after the map
			// is ready.
			GameHarness.ChooseMode(container, GlobalGameType.CreativeRentable);
			var map = container.Resolve<IMap>();
			Assert.True(RunUntil(() => map.Ready, 30), "the rentable room was not joined");
			var hud = container.Resolve<ICreativeHUDController>();
			Assert.True(RunUntil(() => hud.IsShown, 30), "no HUD");
			// The HUD takes taps once its parts are laid out.
			RunFrames(40);
			return map;
		}
	}
}
