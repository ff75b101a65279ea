using System.Linq;
using GameServer;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Friendship;
using Planet.Service.Network;
using protocol;
using UnityEngine;
using Xunit;
using Account = GameServer.Account;
using static Planet.Tests.GameHarness;

namespace Planet.Tests.Rooms
{
	public class FriendshipTests
	{
		private const string Window = "UIRoot/Shared/Friendship(Clone)/BackgroundInner/";
		/// <summary>
		/// Parent of the modal dialogs that the friendship window opens.
		/// </summary>
		private const string Modal = "UIRoot/ModalWindowsPanel";

		[Fact]
		public void PlayerFindsAPlayerInvitesHimAndChatsOnceAccepted()
		{
			var container = BootOnline();
			// The server is stopped in finally so a failing test doesn't leave it running.
			try
			{
				var account = container.Resolve<IAccount>();
				var friends = container.Resolve<IFriendshipService>();
				// Bobby has no connection. His side is driven through FriendHandlers directly.
				var bob = NewAccount("Bobby");
				OpenFriendship();

				// Found by name and invited.
				var search = GameObject.Find(Window + "Players/SearchInput").GetComponent<UIInput>();
				search.value = "Bob";
				// Submit runs the search as pressing enter would.
				search.Submit();
				Assert.True(RunUntil(() => GameObject.Find(Window + "Players/List/ScrollView/Container/Bobby") != null, 10), "Bobby not found");
				Click(Window + "Players/List/ScrollView/Container/Bobby");
				RunFrames(2);
				// MarkButton on an unknown player starts the invitation and opens the permissions
				// window.
				Click(Window + "Chat/List/Instructions/MarkButton");
				GameObject permissions = null;
				// The window is captured inside the predicate so the click below can use it.
				Assert.True(RunUntil(() => (permissions = Shown(Modal, "TwoCheckbox")) != null, 10), "no permissions window");
				Click(permissions.transform.Find("PositiveButton").gameObject);

				// Bobby accepts once the invitation reaches him; the two chat.
				var accepted = false;
				// Answer fails until the invitation has reached the server. Once it succeeds, the
				// latch stops it from being called again.
				Assert.True(RunUntil(() => { lock (Server.World.Sync) return accepted = accepted || FriendHandlers.Answer(bob, account.PlayerId, true, 0); }, 10), "no invitation");
				Assert.True(RunUntil(() => friends.GetFriendshipStatus(bob.Id) == FriendshipStatus.Approved, 10), "not friends");
				// Lets the list redraw with Bobby as a friend before he is selected again.
				RunFrames(5);
				Click(Window + "Players/List/ScrollView/Container/Bobby");
				var input = GameObject.Find(Window + "Chat/Input").GetComponent<UIInput>();
				input.value = "hello Bob";
				input.Submit();
				// With no connection, Bobby's messages are looked for among those FriendHandlers
				// holds for him.
				Assert.True(RunUntil(() => { lock (Server.World.Sync) return FriendHandlers.WaitingFor(bob.Id).Any(c => c.message == "hello Bob"); }, 10), "the message did not reach Bobby");
				lock (Server.World.Sync)
				{
					Assert.True(FriendHandlers.Chat(bob, new pFriendChatAction { friend_id = account.PlayerId, message = "hi there" }));
				}
				// The history may be null before any message; comparing with true treats null as
				// not yet.
				Assert.True(RunUntil(() => friends.GetChatHistory(bob.Id)?.Any(m => m.Message == "hi there") == true, 10), "Bobby's answer is not shown");
				LeaveWithBack(container);
			}
			finally
			{
				Server.Stop();
			}
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void AnAcceptedInvitationMakesAFriendAndADeclinedOneNone(bool accept)
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				var friends = container.Resolve<IFriendshipService>();
				var bob = NewAccount("Bobby");
				lock (Server.World.Sync)
				{
					// Here Bobby invites the player, who sees the invitation as pending.
					FriendHandlers.Invite(bob, Server.World.Accounts[account.PlayerId], FriendHandlers.AllowTeleport);
				}
				Assert.True(RunUntil(() => friends.GetFriendshipStatus(bob.Id) == FriendshipStatus.Pending, 10), "the invitation did not arrive");

				OpenFriendship();
				Assert.True(RunUntil(() => GameObject.Find(Window + "Players/List/ScrollView/Container/Bobby") != null, 10), "the invitation is not listed");
				Click(Window + "Players/List/ScrollView/Container/Bobby");
				RunFrames(2);
				Click(Window + "Chat/List/Instructions/MarkButton");
				GameObject permissions = null;
				Assert.True(RunUntil(() => (permissions = Shown(Modal, "TwoCheckbox")) != null, 10), "no permissions window");
				Click(permissions.transform.Find(accept ? "PositiveButton" : "NegativeButton").gameObject);

				// A declined invitation leaves no relation at all, not a refused one.
				var expected = accept ? FriendshipStatus.Approved : FriendshipStatus.None;
				Assert.True(RunUntil(() => friends.GetFriendshipStatus(bob.Id) == expected, 10), "not " + expected);
				lock (Server.World.Sync)
				{
					Assert.Equal(accept, FriendHandlers.AreFriends(account.PlayerId, bob.Id));
					// A declined invitation is gone: Bobby may invite again.
					Assert.Equal(!accept, FriendHandlers.Invite(bob, Server.World.Accounts[account.PlayerId], 0));
				}
				LeaveWithBack(container);
			}
			finally
			{
				Server.Stop();
			}
		}

		[Fact]
		public void PlayerTeleportsToAFriendPlayingOnTheSameMap()
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				using (var bobby = new FriendConnection("Bobby"))
				{
					// Bobby joins the same room id that the friends' teleport test uses.
					bobby.Join(1, 0);
					lock (Server.World.Sync)
					{
						var bob = Server.World.Accounts[bobby.Id];
						var player = Server.World.Accounts[account.PlayerId];
						FriendHandlers.Invite(bob, player, FriendHandlers.AllowTeleport);
						FriendHandlers.Answer(player, bob.Id, true, FriendHandlers.AllowTeleport);
						bob.Player.Position = bob.Player.Room.TopOf(new ChunkKey(2, 1));
					}
					// The chat drop-down used next belongs to the in-game HUD.
					RentTests.JoinRentableRoom(container);

					// The chat drop-down's Friendship, the friend, Teleport.
					Click("UIRoot/Game/HUD/TopButtons(Clone)/ToggleChatButton");
					var items = GameObject.Find("UIRoot/Game/HUD/TopButtons(Clone)/ToggleChatButton/Items/Background/Grey/LightGrey/List").transform;
					// Hide or show chat, clear, filter, friends.
					Click(items.Cast<Transform>().Last(t => t.gameObject.activeSelf).gameObject);
					Assert.True(RunUntil(() => GameObject.Find(Window + "Players/List/ScrollView/Container/Bobby") != null, 10), "Bobby is not listed");
					Click(Window + "Players/List/ScrollView/Container/Bobby");
					RunFrames(2);
					Click(Window + "Players/List/ScrollView/Container/Bobby/ActionButton");
					RunFrames(2);
					Click(Window + "Chat/Settings/TeleportButton");

					// Only the chunk's x is checked; Bobby's chunk is (2, 1).
					Assert.True(RunUntil(() => { lock (Server.World.Sync) return Server.World.Accounts[account.PlayerId].Player.Position.chunk_position.x == 2; }, 15), "not beside Bobby");
				}
			}
			finally
			{
				Server.Stop();
			}
		}

		/// <summary>
		/// A friend who doesn't let the player teleport to him invites him to play: the dialog offers
		/// to ask him for that permission, and its Yes asks him.
		/// </summary>
		[Fact]
		public void AnInvitationToPlayFromAFriendWhoForbidsTeleportAsksHimForIt()
		{
			var container = BootOnline();
			try
			{
				var account = container.Resolve<IAccount>();
				var friends = container.Resolve<IFriendshipService>();
				var bob = NewAccount("Bobby");
				lock (Server.World.Sync)
				{
					var player = Server.World.Accounts[account.PlayerId];
					// Permissions 0 leave teleport forbidden for the player.
					FriendHandlers.Invite(bob, player, 0);
					FriendHandlers.Answer(player, bob.Id, true, 0);
				}
				Assert.True(RunUntil(() => friends.GetFriendshipStatus(bob.Id) == FriendshipStatus.Approved, 10), "not friends");
				lock (Server.World.Sync)
				{
					Assert.True(FriendHandlers.Chat(bob, new pFriendChatAction { friend_id = account.PlayerId, message = "come", invites_to_play = true }));
				}
				Assert.True(RunUntil(() => friends.AllUsers.TryGetValue(bob.Id, out var user) && user.IsInvitingToPlay, 10), "no invitation to play");
				long asked = 0;
				// Subscribed before the clicks so the event raised by Yes can't be missed.
				container.Resolve<IProcessEventService>().FriendUpdated += (friend, alert) => asked = friend.user.id;

				OpenFriendship();
				Assert.True(RunUntil(() => GameObject.Find(Window + "Players/List/ScrollView/Container/Bobby") != null, 10), "Bobby is not listed");
				Click(Window + "Players/List/ScrollView/Container/Bobby");
				RunFrames(2);
				Click(Window + "Players/List/ScrollView/Container/Bobby/ActionButton");
				GameObject dialog = null;
				Assert.True(RunUntil(() => (dialog = Shown(Modal, "DialogWindow")) != null, 10), "no dialog");
				// PositiveButton is the dialog's Yes, which asks Bobby for the permission.
				Click(dialog.transform.Find("PositiveButton").gameObject);
				Assert.True(RunUntil(() => asked == bob.Id, 10), "Bobby was not asked for the permission");
			}
			finally
			{
				Server.Stop();
			}
		}

		/// <summary>Another player, known to the server only (away from the game).</summary>
		private static Account NewAccount(string nickname)
		{
			lock (Server.World.Sync)
			{
				// A guest account, created under the lock like every other change to the world.
				var account = Server.World.CreateAccount(pCredentialsType.GUEST);
				account.Nickname = nickname;
				return account;
			}
		}

		/// <summary>The window's Back, once the permissions window is answered, leads back to the main menu.</summary>
		private static void LeaveWithBack(Zenject.DiContainer container)
		{
			Click(Window + "BackButton");
			var mainMenu = container.Resolve<Planet.Controller.IViewControllerManager>().MainMenuController;
			Assert.True(RunUntil(() => mainMenu.IsShown, 10), "the Friendship window did not close");
		}

		private static void OpenFriendship()
		{
			Click("UIRoot/MainMenu/MainMenu(Clone)/Buttons/Friendship");
			// The search input marks the window as ready to use.
			Assert.True(RunUntil(() => GameObject.Find(Window + "Players/SearchInput") != null, 10), "no friendship window");
		}
	}
}
