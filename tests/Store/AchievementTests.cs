using System.Linq;
using Planet.Controller;
using Planet.Controller.Game.HUD;
using Planet.Controller.Game.Windows.Achievements;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Achievement;
using Planet.Service.Map;
using Planet.Tools.Map;
using Planet.Service.Options;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using Xunit;

namespace Planet.Tests.Store
{
	public class AchievementTests : System.IDisposable
	{
		private const string Store = "UIRoot/Shared/Store(Clone)/";
		private const string Window = "UIRoot/Game/HUD/AchievementsWindow(Clone)/";

		public void Dispose()
		{
			GameServer.Server.Stop();
		}

		/// <summary>
		/// On an online survival map the player's achievements come with the map; the first
		/// purchase in the game's store completes one: the server pays its coins and the
		/// achievements window, opened from the game menu, shows it done. After its deferred layout
		/// Back closes it and the HUD comes back, and it opens and closes again, with no error logged.
		/// </summary>
		[Fact]
		public void FirstPurchaseOnASurvivalMapCompletesAnAchievement()
		{
			var container = EnterSurvivalMap();
			var account = container.Resolve<IAccount>();
			var achievements = container.Resolve<IAchievementService>();
			Assert.Equal(pTaskState.ACTIVE, achievements["first_purchase"].State);

			GameHarness.Click("UIRoot/Game/HUD/TopButtons(Clone)/StoreButton");
			GameHarness.RunUntil(() => GameObject.Find(Store + "Items/Grid/0000003") != null, 10);
			GameHarness.Click(Store + "Items/Grid/0000003");
			GameHarness.RunFrames(5);
			GameHarness.Click("UIRoot/Shared/SkinList(Clone)/ListBackground/Items/200");
			GameHarness.RunFrames(2);
			GameHarness.Click("UIRoot/ModalWindowsPanel/BuySkinItemWindow(Clone)/PositiveButton");
			GameHarness.RunUntil(() => achievements["first_purchase"].State == pTaskState.DONE, 10);

			Assert.Equal(pTaskState.DONE, achievements["first_purchase"].State);
			GameHarness.RunUntil(() => account.Coins == 30, 10);
			Assert.Equal(30, account.Coins);

			GameHarness.Click("UIRoot/Shared/SkinList(Clone)/BackButton");
			GameHarness.RunFrames(5);
			GameHarness.Click(Store + "BottomPanel/BackButton");
			GameHarness.RunFrames(5);
			var exceptions = GameHarness.LoggedExceptions();
			var window = container.Resolve<IAchievementsWindowController>();
			var hud = container.Resolve<ISurvivalHUDController>();
			for (var open = 0; open < 2; open++)
			{
				GameHarness.Click("UIRoot/Game/HUD/TopButtons(Clone)/MenuButton");
				GameHarness.RunFrames(5);
				GameHarness.Click("UIRoot/Game/Windows/GameMenu(Clone)/Content/8.AchievementButton");
				GameHarness.RunFrames(5);
				Assert.True(window.IsShown);
				// The window lays out its list 250 ms after it opens and then selects the open group.
				Assert.True(GameHarness.RunUntil(() => GameObject.Find(Window + "GroupsButtons/Background/Table")
					.GetComponentsInChildren<UISprite>().Any(s => s.spriteName == "GroupButtonFocused"), 10), "no group selected: " + string.Join(" | ", exceptions));
				Assert.Contains(GameObject.Find(Window + "Groups/Panel").GetComponentsInChildren<UILabel>(), l => l.name == "Progress" && l.text == "1/1");
				GameHarness.Click(Window + "BackButton");
				Assert.True(GameHarness.RunUntil(() => hud.IsShown, 10), "the HUD is not back");
				Assert.False(window.IsShown);
				GameHarness.RunFrames(40);
			}
			Assert.Empty(exceptions);
		}

		/// <summary>
		/// Blocks placed on an online survival map, through the game's block service as the
		/// player's taps do, count toward the builder achievement: the tenth finishes it and its
		/// coins come.
		/// </summary>
		[Fact]
		public void PlacedBlocksFinishTheBuilderAchievement()
		{
			var container = EnterSurvivalMap();
			var account = container.Resolve<IAccount>();
			var achievements = container.Resolve<IAchievementService>();
			var blocks = container.Resolve<IBlocksProcessService>();
			Assert.Equal(0, achievements["place_10"].Progress);

			for (var x = 7; x < 12; x++)
			{
				blocks.PutBlockData(BlockTypes.StoneId, 0, new Vector3i(x, GameServer.Room.GroundHeight, 8));
				blocks.PutBlockData(BlockTypes.StoneId, 0, new Vector3i(x, GameServer.Room.GroundHeight, 10));
			}
			GameHarness.RunUntil(() => achievements["place_10"].State == pTaskState.DONE, 10);

			Assert.Equal(10, achievements["place_10"].Progress);
			Assert.Equal(pTaskState.DONE, achievements["place_10"].State);
			Assert.True(GameHarness.RunUntil(() => account.Coins == 60, 10));
		}

		/// <summary>Logged in, the tutorial switched off, the online survival map joined.</summary>
		internal static Zenject.DiContainer EnterSurvivalMap()
		{
			var container = GameHarness.BootOnline();
			StoreTests.CloseDailyBonus(container);
			TurnTutorialOff(container);
			GameHarness.ChooseMode(container, GlobalGameType.Survival);
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap() && GameObject.Find("UIRoot/Game/HUD/TopButtons(Clone)/StoreButton") != null, 60));
			return container;
		}

		/// <summary>Options, controls: the tutorial switched off, so survival starts the online game.</summary>
		internal static void TurnTutorialOff(Zenject.DiContainer container)
		{
			const string options = "UIRoot/Shared/Options(Clone)/";
			GameHarness.Click("UIRoot/MainMenu/MainMenu(Clone)/Buttons/Options");
			GameHarness.RunFrames(5);
			// The first visit online asks for gender and age first.
			GameHarness.Click("UIRoot/ModalWindowsPanel/GenderAgeSelection(Clone)/PositiveButton");
			GameHarness.Click(options + "GroupsButtons/Background/Table/ControlsGroupButton");
			GameHarness.RunFrames(2);
			GameHarness.Click(options + "Groups/Panel/ControlsGroup/TutorialEnabled");
			Assert.False(container.Resolve<IOptionsService>().Options.TutorialEnabled);
			GameHarness.Click(options + "BackButton");
			var mainMenu = container.Resolve<IViewControllerManager>().MainMenuController;
			GameHarness.RunUntil(() => mainMenu.IsShown, 10);
			// The menu takes no taps for a moment after it shows.
			GameHarness.RunFrames(40);
		}
	}
}
