using System;
using System.IO;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Configuration;
using UnityEngine;
using Xunit;

namespace Planet.Tests.Start
{
	public class StartTests : IDisposable
	{
		private const string ConsentWindow = "UIRoot/ModalWindowsPanel/GDPRConsentWindow(Clone)";

		public void Dispose()
		{
			GameServer.Server.Stop();
		}

		/// <summary>
		/// The start obtains the configuration, takes consent as given outside the EU, verifies the
		/// licence, logs in on the game server and shows the main menu.
		/// </summary>
		[Fact]
		public void BootShowsTheMainMenu()
		{
			var container = GameHarness.BootOnline();

			Assert.True(container.Resolve<IViewControllerManager>().MainMenuController.IsShown);
			Assert.Equal(1, PlayerPrefs.GetInt("GDPRConsent", -1));
			Assert.Null(GameObject.Find(ConsentWindow));
		}

		/// <summary>
		/// Nothing serves the configuration on this machine: a first start reads the bundled file; a
		/// later start reads the copy cached in the data folder, here one naming the test's game server.
		/// </summary>
		[Fact]
		public void ARefusedDownloadFallsBackToTheCachedCopyElseTheBundledFile()
		{
			GameServer.Server.Start(0);
			var configuration = GameHarness.Boot().Resolve<IConfigurationService>();
			Assert.True(GameHarness.RunUntil(() => configuration.Configuration != null, 20));
			Assert.Equal(GameConfigurationOrigin.Assets, configuration.Configuration.GameConfigurationOrigin);
			Assert.Equal(7777, configuration.Server.Port);

			var bundled = Resources.Load<TextAsset>("DefaultGameConfiguration").text;
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "DefaultGameConfiguration.xml"),
				bundled.Replace("port=\"7777\"", "port=\"" + GameServer.Server.Port + "\""));
			configuration = GameHarness.Restart().Resolve<IConfigurationService>();
			Assert.True(GameHarness.RunUntil(() => configuration.Configuration != null, 20));

			Assert.Equal(GameConfigurationOrigin.Cached, configuration.Configuration.GameConfigurationOrigin);
			Assert.Equal(GameServer.Server.Port, configuration.Server.Port);
		}

		/// <summary>
		/// In an EU region the start waits on the consent window; yes, or no and then OK, is kept as
		/// the answer and the start goes on to the main menu.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void AnEuRegionAsksForConsentBeforeTheStartGoesOn(bool agree)
		{
			GameServer.Server.Start(0);
			var container = GameHarness.Boot("de-DE");
			var account = container.Resolve<IAccount>();
			Assert.True(GameHarness.RunUntil(() => GameObject.Find(ConsentWindow)?.activeInHierarchy == true, 20));
			GameHarness.RunFrames(20);
			Assert.False(account.IsLoggedIn);
			Assert.False(PlayerPrefs.HasKey("GDPRConsent"));

			if (!agree)
			{
				GameHarness.Click(ConsentWindow + "/NegativeButton");
			}
			GameHarness.Click(ConsentWindow + "/PositiveButton");
			GameHarness.LogIn(container);

			Assert.Equal(agree ? 1 : 0, PlayerPrefs.GetInt("GDPRConsent", -1));
			Assert.True(container.Resolve<IViewControllerManager>().MainMenuController.IsShown);
		}
	}
}
