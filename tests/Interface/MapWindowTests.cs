using Planet.Controller.Game.HUD;
using Planet.Controller.Game.Windows.MapWindow;
using Planet.Enums;
using Planet.Service.Tools;
using UnityEngine;
using Xunit;
using static Planet.Tests.Interface.InterfaceFlow;

namespace Planet.Tests.Interface
{
	/// <summary>
	/// Job 19: the map window of a creative room, from the game menu.
	/// </summary>
	public class MapWindowTests
	{
		private const string MapPath = "UIRoot/Shared/MapWindow(Clone)/BackgroundInner/";

		[Fact]
		public void MapWindowFromTheGameMenuListsTheRoomsSpawnZones()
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
				Assert.True(GameHarness.RunUntil(() => GameObject.Find("UIRoot/Game/Windows/GameMenu(Clone)/Content/4.Map") != null, 5));
				GameHarness.Click("UIRoot/Game/Windows/GameMenu(Clone)/Content/4.Map");
				var map = container.Resolve<IMapWindowController>();
				Assert.True(map.IsShown);
				Assert.False(hud.IsShown);

				// The room's one zone is listed and chosen: it speaks the player's language.
				Assert.Equal("Centre", GameObject.Find(MapPath + "DropDown/Label").GetComponent<UILabel>().text);
				Assert.NotNull(FindLabelled(GameObject.Find(MapPath + "DropDown").transform, "Centre"));

				GameHarness.Click(MapPath + "BackButton");
				Assert.False(map.IsShown);
				// (The HUD doesn't come back here yet: CreativeInventoryWindowController stays on the view
				// stack after the join, and HUDController.Show drops a show while the stack isn't empty.)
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
