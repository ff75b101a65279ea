using System;
using System.Linq;
using GameServer;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Service.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Xunit;
using Zenject;
using static Planet.Tests.GameHarness;

namespace Planet.Tests.Online
{
	public class OnlinePlayTests : IDisposable
	{
		private const string MenuButton = "UIRoot/Game/HUD/TopButtons(Clone)/MenuButton";
		private const string QuitButton = "Content/9.QuitButton";
		private const string PlayersListButton = "Content/5.PlayersListButton";
		private const string ForwardButton = "UIRoot/Game/Joystick(Clone)/Buttons/2.ForwardButton";
		private const string ChatButton = "UIRoot/Game/HUD/TopButtons(Clone)/ChatButton";
		private const string ChatInput = "UIRoot/ModalWindowsPanel/ChatInputWindow(Clone)";
		private const string PlayersList = "UIRoot/Game/Windows/PlayersList/List/ScrollView/Container";
		private const string SystemMessages = "UIRoot/Game/HUD/SystemMessagesWindow(Clone)/Items";
		private const string TeleportButton = "UIRoot/Game/HUD/TopButtons(Clone)/PlayerTeleport";
		private static readonly ChunkKey FarChunk = new ChunkKey(30, 30);

		public void Dispose()
		{
			GameServer.Server.Stop();
		}

		/// <summary>
		/// A creative map is joined from the main menu; its chunks arrive; a block put and broken
		/// through the game's block service, as the player's taps do, changes the server's map; the
		/// game menu's Quit leaves the map for the main menu.
		/// </summary>
		[Fact]
		public void JoinAMapPutAndBreakABlockAndLeave()
		{
			var game = JoinCreativeMap();
			var map = game.Resolve<IMap>();
			var account = game.Resolve<IAccount>();
			var player = GameServer.Server.World.Accounts[account.PlayerId].Player;
			Assert.NotNull(player);
			Assert.True(RunUntil(() => map.GetChunk(new Vector2i(0, 0)) != null && !map.GetChunk(new Vector2i(0, 0)).IsStub, 10));
			Assert.Equal(Column.Grass, map.GetBlockData(9, Room.GroundHeight - 1, 9).Id);
			lock (GameServer.Server.World.Sync)
			{
				Assert.Contains(new ChunkKey(0, 0), player.SubscribedChunks);
			}

			var spot = new Vector3i(9, Room.GroundHeight, 9);
			var blocks = game.Resolve<IBlocksProcessService>();
			blocks.PutBlockData(Column.Stone, 0, spot);
			Assert.True(RunUntil(() => ServerBlock(player, spot) == Column.Stone, 10));
			blocks.RemoveBlockData(spot);
			Assert.True(RunUntil(() => ServerBlock(player, spot) == 0, 10));
			Assert.Equal(0, map.GetBlockData(spot).Id);

			TapGameMenu(QuitButton);
			var state = game.Resolve<IToolsService>().ApplicationStateManager;
			var mainMenu = game.Resolve<Planet.Controller.IViewControllerManager>().MainMenuController;
			Assert.True(RunUntil(() => !state.IsOnMap() && mainMenu.IsShown, 20));
			Assert.True(RunUntil(() => GameServer.Server.World.Accounts[account.PlayerId].Player == null, 10));
		}

		/// <summary>
		/// A block put out of the player's reach is refused by the server, which sends the block as
		/// it stands: the game's map goes back to it.
		/// </summary>
		[Fact]
		public void APutBlockTheServerRefusesIsRolledBack()
		{
			var game = JoinCreativeMap();
			var map = game.Resolve<IMap>();
			var refused = ActionError.WrongParam;
			game.Resolve<Planet.Service.Network.IProcessEventService>().ActionFailed += (error, type) => refused = error;
			var spot = new Vector3i(9, Room.GroundHeight + 40, 9);

			game.Resolve<IBlocksProcessService>().PutBlockData(Column.Stone, 0, spot);
			Assert.Equal(Column.Stone, map.GetBlockData(spot).Id);

			Assert.True(RunUntil(() => refused != ActionError.WrongParam && map.GetBlockData(spot).Id == 0, 10));
			Assert.Equal(ActionError.PutBlockDistanceExceeded, refused);
		}

		/// <summary>
		/// On the online survival map, once its loading bar is gone, a put out of the player's reach
		/// is refused by the server: its warning shows in the HUD's system messages.
		/// </summary>
		[Fact]
		public void ARefusedPutShowsItsWarningOnTheSurvivalMap()
		{
			var game = Planet.Tests.Store.AchievementTests.EnterSurvivalMap();
			var loading = game.Resolve<Planet.Controller.ProgressBar.IProgressBarController>();
			Assert.True(RunUntil(() => !loading.IsShown, 30), "the map is still loading");

			game.Resolve<IBlocksProcessService>().PutBlockData(Column.Stone, 0, new Vector3i(9, Room.GroundHeight + 40, 9));
			var warning = Planet.Enums.LangResources.ActionErrors.PutBlockDistanceExceeded;
			Assert.True(RunUntil(() => GameObject.Find(SystemMessages).GetComponentsInChildren<UILabel>()
				.Any(label => label.gameObject.activeInHierarchy && label.text == warning), 10), "no warning shown");
		}

		/// <summary>
		/// The game menu's players list asks the server for the map's players and lists them: the
		/// player itself, marked, and one far away on the same map; no exception is logged on the way.
		/// </summary>
		[Fact]
		public void ThePlayersListNamesThePlayersOnTheMap()
		{
			var game = JoinCreativeMap();
			var name = game.Resolve<IAccount>().PlayerName;
			AddFarPlayer(game);
			var exceptions = new System.Collections.Concurrent.ConcurrentQueue<string>();
			Application.logMessageReceivedThreaded += (condition, stackTrace, type) =>
			{
				if (type == LogType.Exception)
				{
					exceptions.Enqueue(condition + "\n" + stackTrace);
				}
			};
			TapGameMenu(PlayersListButton);
			Transform list = null;
			Assert.True(RunUntil(() => (list = GameObject.Find(PlayersList)?.transform) != null && list.childCount > 0, 10));

			Assert.True(RunUntil(() => list.childCount == 2, 15));
			Assert.Contains(list.Cast<Transform>(), item => item.name.Contains(name + " (You)"));
			Assert.Contains(list.Cast<Transform>(), item => item.name.Contains("Faraway"));
			RunFrames(10);
			Assert.Empty(exceptions);
		}

		/// <summary>
		/// The HUD's teleport button opens the players list; the player far away on the map is
		/// tapped and the user info window's Teleport taken: the server moves the player to him and
		/// the game's player stands in his chunk.
		/// </summary>
		[Fact]
		public void ThePlayerTeleportsToAPlayerFromThePlayersList()
		{
			var game = JoinCreativeMap();
			var player = GameServer.Server.World.Accounts[game.Resolve<IAccount>().PlayerId].Player;
			AddFarPlayer(game);
			Click(TeleportButton);
			GameObject faraway = null;
			Assert.True(RunUntil(() => (faraway = GameObject.Find(PlayersList)?.transform.Cast<Transform>()
				.FirstOrDefault(item => item.name.Contains("Faraway"))?.gameObject) != null, 10), "Faraway is not listed");
			Click(faraway);
			GameObject userInfo = null;
			Assert.True(RunUntil(() => (userInfo = Shown("UIRoot/ModalWindowsPanel", "UserInfo")) != null, 10), "no user info window");
			Click(userInfo.transform.Find("PositiveButton").gameObject);

			Assert.True(RunUntil(() => { lock (GameServer.Server.World.Sync) return new ChunkKey(player.Position.chunk_position).Equals(FarChunk); }, 10), "the server did not move the player");
			var gamePlayer = game.Resolve<Planet.Controller.Entity.IPlayerController>();
			var offset = game.Resolve<IToolsService>().CoordinatesOffsetService;
			Assert.True(RunUntil(() => offset.RemoveOffset(gamePlayer.ChunkPosition) == new Vector2i(FarChunk.X, FarChunk.Z), 20), "the game's player was not moved");
		}

		/// <summary>
		/// Once the HUD is laid out, the joystick walks the player and the server takes the new
		/// position; a line typed in the chat input reaches the server, which sends it back to the
		/// map; the connection still stands after (a block put reaches the server). The frame after
		/// the HUD shows is held past the chat window's anchoring 100 ms later, as a loaded machine's
		/// frame may be: the HUD still gets ready and the player is activated.
		/// </summary>
		[Fact]
		public void ThePlayerWalksAndChatsOnline()
		{
			var game = JoinCreativeMap(150);
			Assert.True(RunUntil(() => game.Resolve<Planet.Controller.Entity.IPlayerController>().Enabled, 10), "the player was not activated");
			var player = GameServer.Server.World.Accounts[game.Resolve<IAccount>().PlayerId].Player;
			// The server keeps the z within the player's chunk: a walk across z 16 starts it over.
			float ServerZ() { lock (GameServer.Server.World.Sync) return player.Position.chunk_position.z * Chunk.SIZE_Z + player.Position.z; }
			var z = ServerZ();
			var forward = GameObject.Find(ForwardButton);
			UICamera.Notify(forward, "OnPress", true);
			RunFrames(30);
			UICamera.Notify(forward, "OnPress", false);
			Assert.True(RunUntil(() => ServerZ() - z > 1f, 15), "the server did not see the player move");

			string heard = null;
			game.Resolve<Planet.Service.Network.IProcessEventService>().ChatMessageReceived += (source, message) => heard = message;
			Click(ChatButton);
			GameObject input = null;
			Assert.True(RunUntil(() => (input = GameObject.Find(ChatInput)) != null && input.activeInHierarchy, 10), "no chat input");
			input.transform.Find("TextInput").GetComponent<UIInputAdvanced>().Insert("Hello there");
			Click(input.transform.Find("PositiveButton").gameObject);
			Assert.True(RunUntil(() => heard != null, 10), "the server did not send the chat line back");
			Assert.EndsWith("Hello there", heard);

			RunFrames(50);
			// Beside where the walk ended, within the server's reach: the walk's frames are timed by the clock.
			var spot = new Vector3i(9, Room.GroundHeight, Math.Min(15, (int) ServerZ()));
			game.Resolve<IBlocksProcessService>().PutBlockData(Column.Stone, 0, spot);
			Assert.True(RunUntil(() => ServerBlock(player, spot) == Column.Stone, 10), "the connection dropped");
		}

		/// <summary>Opens the game menu from the HUD (its object is named GameMenu or GameMenu(Clone)) and taps one of its buttons.</summary>
		private static void TapGameMenu(string button)
		{
			Click(MenuButton);
			GameObject menu = null;
			Assert.True(RunUntil(() => (menu = GameObject.Find("UIRoot/Game/Windows").transform.Cast<Transform>()
				.Select(t => t.gameObject).FirstOrDefault(g => g.name.StartsWith("GameMenu") && g.activeInHierarchy)) != null, 10), "no game menu");
			Click(menu.transform.Find(button).gameObject);
		}

		/// <summary>Joins the creative map from the main menu; the frame after the HUD shows may be held (milliseconds).</summary>
		private static DiContainer JoinCreativeMap(int heldFrame = 0)
		{
			var game = BootOnline();
			RunUntil(() => GameObject.Find("UIRoot/ModalWindowsPanel/DailyBonusWindow(Clone)")?.activeInHierarchy == true, 5);
			if (GameObject.Find("UIRoot/ModalWindowsPanel/DailyBonusWindow(Clone)") != null)
			{
				Click("UIRoot/ModalWindowsPanel/DailyBonusWindow(Clone)/NegativeButton");
			}
			GameHarness.ChooseMode(game, GlobalGameType.CreativeRenewable);
			var state = game.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(RunUntil(() => state.IsOnMap(), 60));
			var hud = game.Resolve<Planet.Controller.Game.HUD.ICreativeHUDController>();
			Assert.True(RunUntil(() => hud.IsShown, 30));
			System.Threading.Thread.Sleep(heldFrame);
			// The HUD takes taps once its parts are laid out.
			RunFrames(40);
			return game;
		}

		/// <summary>Puts another player, "Faraway", on the player's map, away from the game, far from the spawn.</summary>
		private static void AddFarPlayer(DiContainer game)
		{
			lock (GameServer.Server.World.Sync)
			{
				var room = GameServer.Server.World.Accounts[game.Resolve<IAccount>().PlayerId].Player.Room;
				var other = GameServer.Server.World.CreateAccount(pCredentialsType.GUEST);
				other.Nickname = "Faraway";
				other.Player = new GameServer.Player { Account = other, Room = room, Position = room.TopOf(FarChunk), Home = room.Spawn };
				room.Players.Add(other.Player);
			}
		}

		private static byte ServerBlock(GameServer.Player player, Vector3i spot)
		{
			lock (GameServer.Server.World.Sync)
			{
				return player.Room.GetChunk(new ChunkKey(0, 0)).TypeAt(spot.X, spot.Y, spot.Z);
			}
		}
	}
}
