using Planet.Ads;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Options;
using Planet.Service.Tools;
using UnityEngine;
using Xunit;
using Zenject;

namespace Planet.Tests.Store
{
	public class AdsTests : System.IDisposable
	{
		private const string Store = "UIRoot/Shared/Store(Clone)/";

		public void Dispose()
		{
			GameServer.Server.Stop();
		}

		/// <summary>
		/// The logged-in player's ads session starts with the bundled ads configuration; the ad
		/// network stand-in has nothing loaded, so the menu's banner stays away and a rewarded video
		/// asked for in the free-coins store ends in "unable to load", with no coins.
		/// </summary>
		[Fact]
		public void NoAdIsShownAndAVideoRewardIsNotPaid()
		{
			var container = GameHarness.BootOnline();
			var account = container.Resolve<IAccount>();
			StoreTests.CloseDailyBonus(container);
			GameHarness.RunFrames(5);

			var ads = container.Resolve<IAdsManager>();
			Assert.True(ads.IsEnabledAndSessionStarted(AdsType.Banner));
			Assert.False(ads.IsBannerAdDisplayed);

			GameHarness.Click("UIRoot/MainMenu/MainMenu(Clone)/Buttons/Store");
			GameHarness.RunFrames(5);
			GameHarness.Click(Store + "TopPanel/Header/Coins");
			GameHarness.RunFrames(2);
			GameHarness.Click(Store + "Items/Grid/0000002");
			GameHarness.RunFrames(2);
			GameHarness.Click(Store + "Items/1");
			GameHarness.RunFrames(5);

			Assert.Equal(LangResources.Messages.UnableToLoadRewardedVideo,
				GameObject.Find("UIRoot/Shared/TopNotification(Clone)/Panel/Label").GetComponent<UILabel>().text);
			Assert.Equal(50, GameServer.Server.World.Accounts[account.PlayerId].Coins);
		}

		/// <summary>
		/// Leaving a map back to the main menu asks for an interstitial: the request is counted but,
		/// with no ad loaded, none is on its way.
		/// </summary>
		[Fact]
		public void LeavingAMapAsksForAnInterstitialThatIsNotThere()
		{
			var container = GameHarness.BootOnline();
			StoreTests.CloseDailyBonus(container);
			var options = container.Resolve<IOptionsService>().Options;
			var ads = container.Resolve<IAdsManager>();

			ChooseCreative(container);
			QuitMapToMenu(container);

			Assert.True(ads.IsEnabledAndSessionStarted(AdsType.Fullscreen));
			Assert.Equal(1, options.FullscreenAdsCallsCount);
			Assert.False(ads.IsFullscreenAdCached);
			Assert.False(ads.IsGoingToDisplayFullscreenAds);
		}

		/// <summary>Picks the renewable creative mode in the main menu's list of modes.</summary>
		private static void ChooseCreative(DiContainer container)
		{
			GameHarness.ChooseMode(container, GlobalGameType.CreativeRenewable);
		}

		/// <summary>Waits to be on the map, then quits it through the game menu back to the main menu.</summary>
		private static void QuitMapToMenu(DiContainer container)
		{
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			const string menuButton = "UIRoot/Game/HUD/TopButtons(Clone)/MenuButton";
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap() && GameObject.Find(menuButton) != null, 60), "not on the map");
			GameHarness.Click(menuButton);
			GameHarness.RunFrames(5);
			GameHarness.Click("UIRoot/Game/Windows/GameMenu(Clone)/Content/9.QuitButton");
			var mainMenu = container.Resolve<IViewControllerManager>().MainMenuController;
			Assert.True(GameHarness.RunUntil(() => mainMenu.IsShown && !state.IsOnMap(), 30), "not back in the menu");
			GameHarness.RunFrames(40);
		}
	}
}
