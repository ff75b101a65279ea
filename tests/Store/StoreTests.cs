using System.Linq;
using Planet.Controller;
using Planet.Controller.Shared.Windows.DailyBonusWindow;
using Planet.Controller.Store;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Configuration;
using Planet.Service.ModalWindowsService;
using UnityEngine;
using Xunit;
using Zenject;

namespace Planet.Tests.Store
{
	public class StoreTests : System.IDisposable
	{
		private const string Store = "UIRoot/Shared/Store(Clone)/";
		private const string SkinList = "UIRoot/Shared/SkinList(Clone)/";
		private const string ModalPanel = "UIRoot/ModalWindowsPanel/";

		public void Dispose()
		{
			GameServer.Server.Stop();
		}

		/// <summary>
		/// The first login of the day brings the daily bonus (coins and its calendar); in the store
		/// a skin of a pack is bought with those coins: the server takes the price and the skin is
		/// the player's.
		/// </summary>
		[Fact]
		public void DailyBonusCoinsBuyASkin()
		{
			var container = GameHarness.BootOnline();
			var account = container.Resolve<IAccount>();
			var bonusWindow = container.Resolve<IDailyBonusWindowController>();
			GameHarness.RunUntil(() => bonusWindow.IsShown, 10);
			Assert.Equal(7, GameObject.Find(ModalPanel + "DailyBonusWindow(Clone)/ListBackground/Items").transform.childCount);
			CloseDailyBonus(container);
			Assert.Equal(1, account.RegularBonusProgress);

			OpenStore(container);
			GameHarness.Click(Store + "Items/Grid/0000003");
			GameHarness.RunFrames(5);
			GameHarness.Click(SkinList + "ListBackground/Items/200");
			GameHarness.RunFrames(2);
			GameHarness.Click(ModalPanel + "BuySkinItemWindow(Clone)/PositiveButton");

			GameHarness.RunUntil(() => account.Coins == 10, 10);
			Assert.Equal(10, account.Coins);
			Assert.Contains(account.Purchases, p => p.product_id == 200);
			Assert.Equal(10, GameServer.Server.World.Accounts[account.PlayerId].Coins);
		}

		/// <summary>
		/// The bonus is a day's: the game started again the same day (same data folder) logs the
		/// same player in anew and shows the calendar again, with no second day's coins.
		/// </summary>
		[Fact]
		public void DailyBonusComesOncePerDay()
		{
			var container = GameHarness.BootOnline();
			var playerId = container.Resolve<IAccount>().PlayerId;
			CloseDailyBonus(container);

			container = GameHarness.LogIn(GameHarness.Restart());
			var account = container.Resolve<IAccount>();
			var bonusWindow = container.Resolve<IDailyBonusWindowController>();
			Assert.True(GameHarness.RunUntil(() => bonusWindow.IsShown && GameObject.Find(ModalPanel + "DailyBonusWindow(Clone)/ListBackground/Items/150") != null, 10));
			GameHarness.RunFrames(10);

			Assert.Equal(playerId, account.PlayerId);
			Assert.Equal(50, account.Coins);
			Assert.Equal(1, account.RegularBonusProgress);
			Assert.True(account.BonusTimeLeft > 0);
		}

		/// <summary>
		/// A coin pack goes to the platform's billing, which declines it: the store says so and no
		/// coins come.
		/// </summary>
		[Fact]
		public void UnpaidCoinPackBringsNoCoins()
		{
			var container = GameHarness.BootOnline();
			var account = container.Resolve<IAccount>();
			CloseDailyBonus(container);

			OpenStore(container);
			GameHarness.Click(Store + "TopPanel/Header/Coins");
			GameHarness.RunFrames(2);
			GameHarness.Click(Store + "Items/Grid/0000000");
			GameHarness.RunFrames(5);

			var messages = container.Resolve<IWindowsService>().MessageWindowController;
			Assert.True(messages.IsShown);
			Assert.Equal(LangResources.Errors.StorePurchaseError, GameObject.Find(ModalPanel + "MessageWindow(Clone)/MessageLabel").GetComponent<UILabel>().text);
			GameHarness.RunFrames(10);
			Assert.Equal(50, account.Coins);
			Assert.Equal(50, GameServer.Server.World.Accounts[account.PlayerId].Coins);
		}

		/// <summary>
		/// The store checks the balance before it asks the server: a pack dearer than the coins held
		/// offers to buy coins instead and nothing is sent.
		/// </summary>
		[Fact]
		public void PackDearerThanTheBalanceIsNotBought()
		{
			var container = GameHarness.BootOnline();
			var account = container.Resolve<IAccount>();
			CloseDailyBonus(container);

			OpenStore(container);
			GameHarness.Click(Store + "Items/Grid/0000003");
			GameHarness.RunFrames(5);
			GameHarness.Click(SkinList + "BuyButton");
			GameHarness.RunFrames(2);
			GameHarness.Click(ModalPanel + "BuyStoreItemWindow(Clone)/PositiveButton");
			GameHarness.RunFrames(5);

			Assert.True(container.Resolve<IWindowsService>().DialogWindowController.IsShown);
			Assert.Equal(50, GameServer.Server.World.Accounts[account.PlayerId].Coins);
			Assert.DoesNotContain(account.Purchases, p => p.product_id == 2);
		}

		/// <summary>
		/// A rewarded activity (the community site) pays once: back in the game the reward is
		/// granted and the activity leaves the free-coins list.
		/// </summary>
		[Fact]
		public void CommunityVisitPaysOnce()
		{
			var container = GameHarness.BootOnline();
			var account = container.Resolve<IAccount>();
			CloseDailyBonus(container);

			OpenStore(container);
			GameHarness.Click(Store + "TopPanel/Header/Coins");
			GameHarness.RunFrames(2);
			GameHarness.Click(Store + "Items/Grid/0000002");
			GameHarness.RunFrames(2);
			GameHarness.Click(Store + "Items/7");
			// The site opens outside the game; the reward is claimed when the game has focus again.
			EngineLoop.SetPaused(true);
			EngineLoop.SetPaused(false);
			GameHarness.RunUntil(() => account.Coins == 80, 10);

			Assert.Equal(80, account.Coins);
			Assert.DoesNotContain(account.RewardedActivities, t => t.type == protocol.pPayableTaskType.COMMUNITY);
		}

		/// <summary>
		/// A game started while the server was down opens the store from the main menu once the
		/// server is up: the store's session logs in and the shop that then arrives is listed.
		/// </summary>
		[Fact]
		public void StoreOpenedBeforeTheShopCameListsIt()
		{
			GameServer.Server.Start(0);
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);
			foreach (var server in container.Resolve<IConfigurationService>().Configuration.Servers)
			{
				server.Port = GameServer.Server.Port;
			}

			GameHarness.Click("UIRoot/MainMenu/MainMenu(Clone)/Buttons/Store");

			Assert.True(GameHarness.RunUntil(() => GameObject.Find(Store + "Items/Grid/0000003") != null, 20), "the shop is not listed");
		}

		/// <summary>
		/// Waits for the first login's daily bonus (coins and the calendar window) and closes the window.
		/// </summary>
		internal static void CloseDailyBonus(DiContainer container)
		{
			var account = container.Resolve<IAccount>();
			Assert.True(GameHarness.RunUntil(() => account.Coins == 50 && GameObject.Find(ModalPanel + "DailyBonusWindow(Clone)/ListBackground/Items/150") != null, 10), "no daily bonus");
			GameHarness.Click(ModalPanel + "DailyBonusWindow(Clone)/NegativeButton");
		}

		private static void OpenStore(DiContainer container)
		{
			GameHarness.Click("UIRoot/MainMenu/MainMenu(Clone)/Buttons/Store");
			var store = container.Resolve<IStoreController>();
			GameHarness.RunUntil(() => store.IsShown && GameObject.Find(Store + "Items/Grid/0000003") != null, 10);
			Assert.True(store.IsShown);
		}
	}
}
