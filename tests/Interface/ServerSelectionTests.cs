using Planet.Model.Options;
using Planet.Service.Configuration;
using Planet.Tools;
using Planet.View.SelectServer;
using UnityEngine;
using Xunit;
using static Planet.Tests.Interface.InterfaceFlow;

namespace Planet.Tests.Interface
{
	/// <summary>
	/// A debug build asks for the server before connecting and offers a change of server
	/// from the main menu.
	/// </summary>
	public class ServerSelectionTests
	{
		private const string SelectServerPath = "UIRoot/MainMenu/SelectServer(Clone)/";
		/// <summary>
		/// Only the first server row is addressed; the input in it holds the address in host:port
		/// form.
		/// </summary>
		private const string ServerRowPath = SelectServerPath + "Servers/List/ScrollView/Container/ServerPrefab(Clone)";

		[Fact]
		public void ChosenServerIsUsedAndChangeServerLogsInOnAnother()
		{
			using (DebugBuild())
			{
				var container = GameHarness.Boot();
				var configuration = container.Resolve<IConfigurationService>();
				// The row appears some frames after boot, so the test waits for it rather than
				// looking it up at once.
				Assert.True(GameHarness.RunUntil(() => GameObject.Find(ServerRowPath) != null, 30));
				var selectServer = container.Resolve<SelectServerView>();
				var input = GameObject.Find(ServerRowPath + "/Input").GetComponent<UIInput>();
				// The address shown before any choice, which the second test also expects to be
				// restored.
				Assert.Equal("127.0.0.1:7777", input.value);

				// A server that doesn't answer: the start ends in the lost-connection dialog.
				var closedPort = ClosedPort();
				input.value = "127.0.0.1:" + closedPort;
				GameHarness.Click(SelectServerPath + "StartButton");

				var chosen = new Couple<string, int>("127.0.0.1", closedPort);
				// The choice is applied and saved under the server's id even though the connection
				// will fail.
				Assert.False(selectServer.Enabled);
				Assert.Equal(chosen, configuration.Server.FullAddress);
				Assert.Equal(chosen, container.Resolve<IOptions>().ServerAddresses[configuration.Server.Id]);

				var mainMenu = GameHarness.ReachMainMenu(container);
				// The version label shows the port in use, proving the menu reflects the chosen
				// server.
				Assert.Contains(":" + closedPort, GameObject.Find(MainMenuPath + "VersionLabel").GetComponent<UILabel>().text);

				// The port is read back from Server.Port rather than fixed in the test.
				GameServer.Server.Start(0);
				try
				{
					GameHarness.Click(MainMenuPath + "Buttons/ChangeServer");
					Assert.False(mainMenu.IsShown);
					Assert.True(selectServer.Enabled);

					input.value = "127.0.0.1:" + GameServer.Server.Port;
					GameHarness.Click(SelectServerPath + "StartButton");
					var account = container.Resolve<IAccount>();
					// Both conditions are required: a login alone could still leave the selection
					// window open.
					Assert.True(GameHarness.RunUntil(() => account.IsLoggedIn && mainMenu.IsShown, 30));
					// The server knows the client's player id, so the second login really reached
					// this server.
					Assert.True(GameServer.Server.World.Accounts.ContainsKey(account.PlayerId));
				}
				finally
				{
					// Stopped in finally so a failed assertion doesn't leave the server running
					// into the next test.
					GameServer.Server.Stop();
				}
			}
		}

		/// <summary>
		/// An address that isn't a host name, or none at all (the default is put back for the next
		/// try), keeps the choice open and the configured server.
		/// </summary>
		[Theory]
		[InlineData("host_1", "host_1")]
		[InlineData(" ", "127.0.0.1:7777")]
		public void UnusableAddressKeepsTheChoiceOpen(string typed, string shownAfter)
		{
			using (DebugBuild())
			{
				var container = GameHarness.Boot();
				var configuration = container.Resolve<IConfigurationService>();
				Assert.True(GameHarness.RunUntil(() => GameObject.Find(ServerRowPath) != null, 30));
				var input = GameObject.Find(ServerRowPath + "/Input").GetComponent<UIInput>();

				input.value = typed;
				GameHarness.Click(SelectServerPath + "StartButton");
				// Gives the start button's handling time to run before the test checks that
				// nothing changed.
				GameHarness.RunFrames(20);

				Assert.True(container.Resolve<SelectServerView>().Enabled);
				// A host name that can't be used stays as typed, while a blank entry is replaced
				// by the default.
				Assert.Equal(shownAfter, input.value);
				Assert.Equal(new Couple<string, int>("127.0.0.1", 7777), configuration.Server.FullAddress);
				Assert.Empty(container.Resolve<IOptions>().ServerAddresses);
			}
		}

		[Fact]
		public void ReleaseBuildConnectsWithoutAskingAndOffersNoChange()
		{
			// This test fails instead of skipping when it runs in a debug build.
			Assert.False(DeviceInfo.IsDebugBuild);
			var container = GameHarness.Boot();

			GameHarness.ReachMainMenu(container);

			// Transform.Find also finds inactive children, unlike GameObject.Find, so a null
			// result means the window was never created.
			Assert.Null(GameObject.Find("UIRoot/MainMenu").transform.Find("SelectServer(Clone)"));
			// The button exists but is inactive, so it is checked through activeSelf rather than
			// by looking it up.
			Assert.False(GameObject.Find("UIRoot/MainMenu/MainMenu(Clone)").transform.Find("Buttons/ChangeServer").gameObject.activeSelf);
		}
	}
}
