using System;
using Planet.Controller;
using Planet.Controller.ProgressBar;
using Planet.Enums;
using Planet.Service.Tools;
using UnityEngine;
using Xunit;

namespace Planet.Tests.Online
{
	public class RejoinTests : IDisposable
	{
		private const string MenuButton = "UIRoot/Game/HUD/TopButtons(Clone)/MenuButton";

		public void Dispose()
		{
			GameServer.Server.Stop();
		}

		/// <summary>
		/// A map left through the game menu can be joined again in the same run: the sky released
		/// with the first map is made again for the second, and the second map's HUD gets ready
		/// (its loading bar goes) though the chat window it waits for was laid out on the first.
		/// </summary>
		[Fact]
		public void AMapLeftCanBeJoinedAgain()
		{
			var container = GameHarness.BootOnline();
			var bonus = "UIRoot/ModalWindowsPanel/DailyBonusWindow(Clone)/";
			GameHarness.RunUntil(() => GameObject.Find(bonus + "ListBackground/Items/150") != null, 10);
			GameHarness.Click(bonus + "NegativeButton");
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			var mainMenu = container.Resolve<IViewControllerManager>().MainMenuController;
			var loading = container.Resolve<IProgressBarController>();

			GameHarness.ChooseMode(container, GlobalGameType.CreativeRenewable);
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap() && GameObject.Find(MenuButton) != null, 60), "not on the map");
			Assert.True(GameHarness.RunUntil(() => !loading.IsShown, 30), "the map is still loading");
			GameHarness.Click(MenuButton);
			GameHarness.RunFrames(5);
			GameHarness.Click("UIRoot/Game/Windows/GameMenu(Clone)/Content/9.QuitButton");
			Assert.True(GameHarness.RunUntil(() => mainMenu.IsShown && !state.IsOnMap(), 30), "not back in the menu");
			GameHarness.RunFrames(40);

			GameHarness.ChooseMode(container, GlobalGameType.CreativeRenewable);
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap() && GameObject.Find(MenuButton) != null, 60), "not on the map again");
			// The sun, moon and sky camera of the new map find their sky where the first map's was.
			Assert.NotNull(GameObject.Find("ActiveGameObject/Sky/Sun"));
			Assert.True(GameHarness.RunUntil(() => !loading.IsShown, 30), "the map is still loading again");
		}
	}
}
