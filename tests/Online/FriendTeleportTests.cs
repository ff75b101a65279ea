using System;
using GameServer;
using Planet.Model.Options;
using Planet.Service.Tools;
using Planet.Tests.Rooms;
using Planet.Tools.Map;
using UnityEngine;
using Xunit;
using static Planet.Tests.GameHarness;

namespace Planet.Tests.Online
{
	/// <summary>
	/// xUnit calls Dispose after each test, so the server is stopped even when an assertion fails.
	/// </summary>
	public class FriendTeleportTests : IDisposable
	{
		private const string Window = "UIRoot/Shared/Friendship(Clone)/BackgroundInner/";
		private const long FriendsRoom = 1;

		public void Dispose()
		{
			Server.Stop();
		}

		/// <summary>
		/// From the main menu's friends list, Teleport on a friend playing on a map joins the
		/// friend's map in the friend's mode and takes the player to him.
		/// </summary>
		[Fact]
		public void PlayerTeleportsFromTheMainMenuToAFriendOnHisMap()
		{
			var container = BootOnline();
			var account = container.Resolve<IAccount>();
			using (var bobby = new FriendConnection("Bobby"))
			{
				bobby.Join(FriendsRoom, 0);
				var friendsChunk = new ChunkKey(2, 1);
				// Server state is read and changed here only while holding Server.World.Sync.
				lock (Server.World.Sync)
				{
					var bob = Server.World.Accounts[bobby.Id];
					var player = Server.World.Accounts[account.PlayerId];
					// Bobby invites with AllowTeleport and the player accepts with it. Teleport
					// needs Bobby's permission.
					FriendHandlers.Invite(bob, player, FriendHandlers.AllowTeleport);
					FriendHandlers.Answer(player, bob.Id, true, FriendHandlers.AllowTeleport);
					// Bobby stands on top of a known chunk so the teleport's target can be checked
					// on both sides.
					bob.Player.Position = bob.Player.Room.TopOf(friendsChunk);
				}

				// The main menu's Friendship, the friend, Teleport.
				Click("UIRoot/MainMenu/MainMenu(Clone)/Buttons/Friendship");
				Assert.True(RunUntil(() => GameObject.Find(Window + "Players/List/ScrollView/Container/Bobby") != null, 10), "Bobby is not listed");
				Click(Window + "Players/List/ScrollView/Container/Bobby");
				// Lets the selection update before its action button is clicked.
				RunFrames(2);
				Click(Window + "Players/List/ScrollView/Container/Bobby/ActionButton");
				RunFrames(2);
				Click(Window + "Chat/Settings/TeleportButton");

				var state = container.Resolve<IToolsService>().ApplicationStateManager;
				Assert.True(RunUntil(() => state.IsOnMap(), 60), "the friend's map was not joined");
				Assert.True(RunUntil(() =>
				{
					lock (Server.World.Sync)
					{
						var player = Server.World.Accounts[account.PlayerId].Player;
						// The player can be null while moving between rooms, so null counts as not
						// arrived.
						return player != null && player.Room.Id == FriendsRoom && new ChunkKey(player.Position.chunk_position).Equals(friendsChunk);
					}
				}, 30), "not beside Bobby on the server");
				var gamePlayer = container.Resolve<Planet.Controller.Entity.IPlayerController>();
				var offset = container.Resolve<IToolsService>().CoordinatesOffsetService;
				// The game's chunk position carries an offset. Removing it allows a comparison
				// with server chunk coordinates, here (2, 1).
				Assert.True(RunUntil(() => offset.RemoveOffset(gamePlayer.ChunkPosition) == new Vector2i(friendsChunk.X, friendsChunk.Z), 20), "the game's player is not beside Bobby");
			}
		}
	}
}
