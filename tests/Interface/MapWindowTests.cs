using Planet.Controller.Entity;
using Planet.Controller.Game.HUD;
using Planet.Controller.Game.Windows.MapWindow;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Tools;
using Planet.Tools.Map;
using UnityEngine;
using Xunit;
using static Planet.Tests.Interface.InterfaceFlow;

namespace Planet.Tests.Interface
{
	/// <summary>
	/// The map window of a creative room, from the game menu: its zones, Back and Teleport.
	/// </summary>
	public class MapWindowTests
	{
		private const string MapPath = "UIRoot/Shared/MapWindow(Clone)/BackgroundInner/";

		[Fact]
		public void MapWindowFromTheGameMenuListsTheZonesAndTeleportsToATypedChunk()
		{
			var container = GameHarness.BootOnline();
			try
			{
				GameHarness.ChooseMode(container, GlobalGameType.CreativeRenewable);
				var state = container.Resolve<IToolsService>().ApplicationStateManager;
				Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 60));
				var hud = container.Resolve<ICreativeHUDController>();
				Assert.True(GameHarness.RunUntil(() => hud.IsShown, 60));
				GameHarness.RunFrames(40);

				GameHarness.Click("UIRoot/Game/HUD/TopButtons(Clone)/MenuButton");
				Assert.True(GameHarness.RunUntil(() => GameObject.Find("UIRoot/Game/Windows/GameMenu(Clone)/Content/4.Map") != null, 15));
				GameHarness.Click("UIRoot/Game/Windows/GameMenu(Clone)/Content/4.Map");
				var map = container.Resolve<IMapWindowController>();
				Assert.True(map.IsShown);
				Assert.False(hud.IsShown);

				// The room's one zone is listed and chosen: it speaks the player's language.
				Assert.Equal("Centre", GameObject.Find(MapPath + "DropDown/Label").GetComponent<UILabel>().text);
				Assert.NotNull(FindLabelled(GameObject.Find(MapPath + "DropDown").transform, "Centre"));

				GameHarness.Click(MapPath + "BackButton");
				Assert.False(map.IsShown);
				Assert.True(GameHarness.RunUntil(() => hud.IsShown, 15), "the HUD did not come back");

				// Opened again, a chunk typed in (west and south of the start: inside the drawn map's
				// bounds) and Teleport: the server moves the player there and the HUD comes back.
				GameHarness.Click("UIRoot/Game/HUD/TopButtons(Clone)/MenuButton");
				GameHarness.Click("UIRoot/Game/Windows/GameMenu(Clone)/Content/4.Map");
				var offset = container.Resolve<IToolsService>().CoordinatesOffsetService;
				var target = offset.RemoveOffset(container.Resolve<IPlayerController>().ChunkPosition) + new Vector2i(-3, 2);
				var coordinates = GameObject.Find(MapPath + "CoordinatesInput").GetComponent<UIInput>();
				coordinates.value = string.Empty;
				coordinates.Insert(target.X + ":" + target.Z);
				coordinates.Submit();
				GameHarness.Click(MapPath + "TeleportButton");
				Assert.False(map.IsShown);
				var player = GameServer.Server.World.Accounts[container.Resolve<IAccount>().PlayerId].Player;
				Assert.True(GameHarness.RunUntil(() => { lock (GameServer.Server.World.Sync) return player.Position.chunk_position.x == target.X && player.Position.chunk_position.z == target.Z; }, 10), "the server did not move the player");
				var gamePlayer = container.Resolve<IPlayerController>();
				Assert.True(GameHarness.RunUntil(() => offset.RemoveOffset(gamePlayer.ChunkPosition) == target && hud.IsShown, 30), "the game's player is not there with the HUD");
			}
			finally
			{
				GameServer.Server.Stop();
			}
		}

		/// <summary>The item whose NameLabel reads the text (walks the children without asking for paths).</summary>
		private static Transform FindLabelled(Transform parent, string text)
		{
			foreach (Transform child in parent)
			{
				if (child.name == "NameLabel" && child.GetComponent<UILabel>().text == text)
				{
					return parent;
				}

				var found = FindLabelled(child, text);
				if (found != null)
				{
					return found;
				}
			}

			return null;
		}
	}
}
