using System;
using Planet.Controller.Account;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Network;
using Planet.Service.Options;
using protocol;
using UnityEngine;
using Xunit;
using static Planet.Tests.GameHarness;

namespace Planet.Tests.Online
{
	public class AccountTests : IDisposable
	{
		private const string MainMenu = "UIRoot/MainMenu/MainMenu(Clone)/";
		private const string GenderAgeWindow = "UIRoot/ModalWindowsPanel/GenderAgeSelection(Clone)/";
		private const string InputWindow = "UIRoot/ModalWindowsPanel/InputWindow(Clone)/";
		private const string EmailWindow = "UIRoot/ModalWindowsPanel/MultipleInputWindow(Clone)/";
		private const string MessageWindow = "UIRoot/ModalWindowsPanel/MessageWindow(Clone)/";
		private const string Options = "UIRoot/Shared/Options(Clone)/";

		public void Dispose()
		{
			GameServer.Server.Stop();
		}

		/// <summary>
		/// The start registers a guest and logs it in; the first visit to the options asks gender and
		/// age; the nickname is changed from the options' profile; logging out gives a new guest; a
		/// dropped connection restores the session.
		/// </summary>
		[Fact]
		public void GuestSetsProfileLogsOutAndRestoresSession()
		{
			var game = BootOnline();
			var account = game.Resolve<IAccount>();
			var options = game.Resolve<IOptionsService>().Options;
			var actions = game.Resolve<IProcessActionService>();
			var guestId = account.PlayerId;
			Assert.Equal(guestId, options.UserAuthId);
			Assert.Equal(account.PlayerName, options.Nickname);
			CloseDailyBonus();

			// Gender and age in the window the first visit to the options shows.
			Click(MainMenu + "Buttons/Options");
			Assert.True(RunUntil(() => Shown(GenderAgeWindow), 10));
			GameObject.Find(GenderAgeWindow + "Gender/GenderFemaleToggle").GetComponent<UIToggle>().value = true;
			Click(GenderAgeWindow + "AgeDropDown");
			Click(GameObject.Find(GenderAgeWindow + "AgeDropDown/Items/Background/Grey/LightGrey/List").transform.GetChild(5).gameObject);
			Click(GenderAgeWindow + "NegativeButton");
			Assert.True(RunUntil(() => account.Age == 34, 10));
			Assert.Equal(Gender.Female, account.Gender);
			Assert.Equal(34, GameServer.Server.World.Accounts[guestId].Age);

			Click(Options + "BackButton");

			// Logging out from the menu (its e-mail window) ends the guest's session; the game
			// registers and logs in a new guest.
			LogOutTo("builder@example.com", "secret");
			Assert.True(RunUntil(() => account.IsLoggedIn && account.PlayerId != guestId, 20));
			Assert.Equal(account.PlayerId, options.UserAuthId);
			Assert.Null(GameServer.Server.World.Accounts[guestId].Session);
			var newId = account.PlayerId;

			// Going offline and online again restores the same session.
			var sessionSecret = account.SessionSecret;
			actions.CloseSession();
			Assert.True(RunUntil(() => !actions.IsOnline, 10));
			actions.StartSession();
			Assert.True(RunUntil(() => actions.IsOnline && GameServer.Server.World.Accounts[newId].Session != null, 20));
			Assert.Equal(newId, account.PlayerId);
			Assert.Equal(sessionSecret, account.SessionSecret);

			// The nickname, from the options' profile.
			Assert.True(RunUntil(() => Shown(MainMenu), 10));
			RunFrames(40);
			Click(MainMenu + "Buttons/Options");
			Click(Options + "Groups/Panel/ProfileGroup/Username");
			Assert.True(RunUntil(() => Shown(InputWindow), 10));
			GameObject.Find(InputWindow + "TextInput").GetComponent<UIInput>().Insert("Builder");
			Click(InputWindow + "PositiveButton");
			Assert.True(RunUntil(() => account.PlayerName == "Builder", 10));
			Assert.Equal("Builder", options.Nickname);
			Assert.Equal("Builder", GameServer.Server.World.Accounts[newId].Nickname);
		}

		/// <summary>The server stand-in loses its accounts: the game registers a new guest.</summary>
		[Fact]
		public void AnAccountTheServerNoLongerKnowsIsReplacedByANewGuest()
		{
			var game = BootOnline();
			var account = game.Resolve<IAccount>();
			var options = game.Resolve<IOptionsService>().Options;
			var loginFailed = ActionError.WrongParam;
			game.Resolve<IProcessEventService>().LoginFailed += error => loginFailed = error;
			var oldKey = options.UserAuthKey;

			// The session can't be restored, the stored credentials fail to log in, and the game
			// registers a new guest.
			var port = GameServer.Server.Port;
			GameServer.Server.Stop();
			GameServer.Server.Start(port);
			Assert.True(RunUntil(() => loginFailed == ActionError.UNKNOWN_USER && account.IsLoggedIn, 30));
			Assert.NotEqual(oldKey, options.UserAuthKey);
			Assert.Equal(account.PlayerId, options.UserAuthId);
		}

		/// <summary>
		/// Every dropped connection is restored, however many came before: a successful reconnect
		/// gives the next drop its full number of attempts again.
		/// </summary>
		[Fact]
		public void EveryDroppedConnectionIsRestored()
		{
			var game = BootOnline();
			var actions = game.Resolve<IProcessActionService>();
			var id = game.Resolve<IAccount>().PlayerId;
			for (var drop = 1; drop <= 4; drop++)
			{
				GameServer.Session session;
				lock (GameServer.Server.World.Sync)
				{
					session = GameServer.Server.World.Accounts[id].Session;
				}
				session.Close();
				Assert.True(RunUntil(() => actions.IsOnline && GameServer.Server.World.Accounts[id].Session is { } now && now != session, 30), "drop " + drop + " was not restored");
			}
		}

		/// <summary>
		/// A nickname is checked by the game (bad words) before it is sent and by the server (taken by
		/// another account) after: either way the nickname stays and the input window opens again.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ABadOrTakenNicknameIsRefused(bool taken)
		{
			var game = BootOnline();
			var account = game.Resolve<IAccount>();
			var options = game.Resolve<IOptionsService>().Options;
			var name = account.PlayerName;
			CloseDailyBonus();
			lock (GameServer.Server.World.Sync)
			{
				GameServer.Server.World.CreateAccount(pCredentialsType.GUEST).Nickname = "Taken";
			}
			var sent = 0;
			game.Resolve<IProcessEventService>().ActionFailed += (error, type) => sent++;

			Click(MainMenu + "Buttons/Options");
			Assert.True(RunUntil(() => Shown(GenderAgeWindow), 10));
			Click(GenderAgeWindow + "PositiveButton");
			Click(Options + "Groups/Panel/ProfileGroup/Username");
			Assert.True(RunUntil(() => Shown(InputWindow), 10));
			GameObject.Find(InputWindow + "TextInput").GetComponent<UIInput>().Insert(taken ? "Taken" : "stupid Bob");
			Click(InputWindow + "PositiveButton");
			Assert.True(RunUntil(() => Shown(MessageWindow), 10));
			Assert.Equal(taken ? 1 : 0, sent);
			Click(MessageWindow + "NegativeButton");

			Assert.True(RunUntil(() => Shown(InputWindow), 10));
			Assert.Equal(name, account.PlayerName);
			Assert.Equal(name, options.Nickname);
			Assert.Equal(name, GameServer.Server.World.Accounts[account.PlayerId].Nickname);
		}

		/// <summary>
		/// Coins set on the account (as the start sets the saved ones) are shown at once by the
		/// main menu's coins label, which listens to the account's Updated.
		/// </summary>
		[Fact]
		public void CoinsSetOnTheAccountAreShownInTheMainMenu()
		{
			var game = Boot();
			ReachMainMenu(game);

			game.Resolve<IAccount>().SetCoins(70);

			Assert.Equal("70", GameObject.Find(MainMenu + "Buttons/MoreCoins/CoinsLabel/Label").GetComponent<UILabel>().text);
		}

		private static void LogOutTo(string email, string password)
		{
			Click(MainMenu + "Account/LogOutButton");
			Assert.True(RunUntil(() => Shown(EmailWindow), 10));
			GameObject.Find(EmailWindow + "TextInput").GetComponent<UIInput>().Insert(email);
			GameObject.Find(EmailWindow + "SecondTextInput").GetComponent<UIInput>().Insert(password);
			Click(EmailWindow + "PositiveButton");
		}

		private static void CloseDailyBonus()
		{
			RunUntil(() => Shown("UIRoot/ModalWindowsPanel/DailyBonusWindow(Clone)"), 5);
			if (Shown("UIRoot/ModalWindowsPanel/DailyBonusWindow(Clone)"))
			{
				Click("UIRoot/ModalWindowsPanel/DailyBonusWindow(Clone)/NegativeButton");
			}
		}

		private static bool Shown(string path)
		{
			var window = GameObject.Find(path.TrimEnd('/'));
			return window != null && window.activeInHierarchy;
		}
	}
}
