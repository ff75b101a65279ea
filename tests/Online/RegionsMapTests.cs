using System.Linq;
using GameServer;
using Planet.Controller.Entity;
using Planet.Controller.Game.HUD;
using Planet.Controller.Game.Windows.RegionsMapWindow;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Tools;
using Planet.Tools.Map;
using UnityEngine;
using Xunit;
using static Planet.Tests.GameHarness;

namespace Planet.Tests.Online
{
	/// <summary>
	/// The regions map of an online survival map, opened by walking into a portal.
	/// </summary>
	public class RegionsMapTests : System.IDisposable
	{
		private const string Grid = "UIRoot/Shared/RegionsMapWindow(Clone)/BackgroundInner/Map/Panel/Parent/DragScrollView/Grid";

		public void Dispose()
		{
			GameServer.Server.Stop();
		}

		/// <summary>
		/// A wall of portal blocks stands before the spawn of the survival room; the player walks
		/// into it: the window lists the server's 3 x 3 regions around the player's, with their
		/// centres and players; the region west of it is tapped: the server moves the player to its
		/// centre chunk, the game's player stands there and the HUD comes back.
		/// </summary>
		[Fact]
		public void WalkingIntoAPortalListsTheRegionsAndTeleportsToOne()
		{
			var game = BootOnline();
			Store.StoreTests.CloseDailyBonus(game);
			Store.AchievementTests.TurnTutorialOff(game);
			lock (GameServer.Server.World.Sync)
			{
				var spawn = GameServer.Server.World.Rooms[2].GetChunk(new ChunkKey(0, 0));
				for (var x = 6; x <= 10; x++)
				{
					spawn.Set(Column.Index(x, Room.GroundHeight, 10), BlockTypes.PortalId, 0);
					spawn.Set(Column.Index(x, Room.GroundHeight + 1, 10), BlockTypes.PortalId, 0);
				}
			}
			ChooseMode(game, GlobalGameType.Survival);
			var state = game.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(RunUntil(() => state.IsOnMap(), 60), "not on the survival map");
			var hud = game.Resolve<ISurvivalHUDController>();
			Assert.True(RunUntil(() => hud.IsShown, 30), "no HUD");
			// The HUD takes taps once its parts are laid out.
			RunFrames(40);

			var regionsWindow = game.Resolve<IRegionsMapWindowController>();
			var gamePlayer = game.Resolve<IPlayerController>();
			var player = GameServer.Server.World.Accounts[game.Resolve<IAccount>().PlayerId].Player;
			Vector3 ServerPosition() { lock (GameServer.Server.World.Sync) return new Vector3(player.Position.x, 0, player.Position.z); }
			// Walked into from a stop half a block before it: the game looks at the player's block when
			// a move enters a new one, a few times a second, so a walk may pass a one block deep wall.
			gamePlayer.SetPosition(new Vector3(8.5f, gamePlayer.Position.y, 9.6f));
			Assert.True(RunUntil(() => ServerPosition().z == 9.6f, 10), "the server did not see the stop");
			RunFrames(30);
			var forward = GameObject.Find("UIRoot/Game/Joystick(Clone)/Buttons/2.ForwardButton");
			UICamera.Notify(forward, "OnPress", true);
			var opened = RunUntil(() => regionsWindow.IsShown, 15);
			UICamera.Notify(forward, "OnPress", false);
			Assert.True(opened, "no regions window");
			Assert.False(hud.IsShown);

			// Closed from a stop just before the wall, touching it: the player is pushed along the wall
			// and the window stays closed. Then in the wall again.
			gamePlayer.SetPosition(new Vector3(8.5f, gamePlayer.Position.y, 9.9f));
			Click("UIRoot/Shared/RegionsMapWindow(Clone)/BackgroundInner/BackButton");
			Assert.True(RunUntil(() => ServerPosition().x > 9.5f, 10), "the player was not pushed");
			RunFrames(10);
			Assert.False(regionsWindow.IsShown, "the regions window opened again");
			Assert.True(hud.IsShown);
			gamePlayer.SetPosition(new Vector3(8.5f, gamePlayer.Position.y, 10.5f));
			Assert.True(RunUntil(() => regionsWindow.IsShown, 10), "no regions window in the wall");

			Transform grid = null;
			Assert.True(RunUntil(() => (grid = GameObject.Find(Grid)?.transform) != null && Items(grid).Length == 9, 10), "the regions are not listed");
			var items = Items(grid);
			var centres = items.Select(item => item.Find("CoordinatesLabel").GetComponent<UILabel>().text).ToArray();
			Assert.Equal(new[] { "-4 : 12", "4 : 12", "12 : 12", "-4 : 4", "4 : 4", "12 : 4", "-4 : -4", "4 : -4", "12 : -4" }, centres);
			Assert.Equal("1", items[4].Find("Sprite/Label").GetComponent<UILabel>().text);

			Click(items[3].gameObject);
			Assert.False(regionsWindow.IsShown);
			var target = new Vector2i(-4, 4);
			Assert.True(RunUntil(() => { lock (GameServer.Server.World.Sync) return new ChunkKey(player.Position.chunk_position).Equals(new ChunkKey(target.X, target.Z)); }, 10), "the server did not move the player");
			var offset = game.Resolve<IToolsService>().CoordinatesOffsetService;
			Assert.True(RunUntil(() => offset.RemoveOffset(gamePlayer.ChunkPosition) == target && hud.IsShown, 30), "the game's player is not there with the HUD");
		}

		/// <summary>The shown region items, in the grid's order.</summary>
		private static Transform[] Items(Transform grid)
		{
			return grid.Cast<Transform>().Where(item => item.gameObject.activeInHierarchy).OrderBy(item => int.Parse(item.name.Substring("Region".Length))).ToArray();
		}
	}
}
