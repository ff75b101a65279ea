using System.IO;
using System.Linq;
using Planet.Controller;
using Planet.Controller.OnlineHelp;
using Planet.Service.ModalWindowsService;
using UnityEngine;
using Xunit;
using Zenject;

namespace Planet.Tests.Store
{
	public class HelpTests
	{
		private const string ModalPanel = "UIRoot/ModalWindowsPanel/";

		/// <summary>
		/// Main menu, help, report a problem: the typed report is kept by ProblemReportSender in the
		/// data folder's Reports and the confirmation dialog follows.
		/// </summary>
		[Fact]
		public void ProblemReportFromHelpIsSaved()
		{
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);

			OpenProblemReport(container);
			Type("TextInput", " player@example.org ");
			Type("MessageInput", "Blocks vanish");
			GameHarness.Click(ModalPanel + "ReportProblem(Clone)/PositiveButton");
			GameHarness.RunFrames(2);

			var report = File.ReadAllText(Directory.GetFiles(ReportsFolder(), "*-General.txt").Single());
			Assert.Contains("Type: General", report);
			Assert.Contains("Email: player@example.org", report);
			Assert.Contains("Blocks vanish", report);
			Assert.True(container.Resolve<IWindowsService>().DialogWindowController.IsShown);
		}

		/// <summary>
		/// A malformed address is not sent at once: the player is asked and "send anyway" sends it.
		/// </summary>
		[Fact]
		public void ProblemReportWithBadEmailIsSentOnlyWhenConfirmed()
		{
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);

			OpenProblemReport(container);
			Type("TextInput", "not-an-address");
			Type("MessageInput", "Lag");
			GameHarness.Click(ModalPanel + "ReportProblem(Clone)/PositiveButton");
			GameHarness.RunFrames(2);
			Assert.False(Directory.Exists(ReportsFolder()) && Directory.GetFiles(ReportsFolder(), "*-General.txt").Any());

			GameHarness.Click(ModalPanel + "DialogWindow(Clone)/PositiveButton");
			GameHarness.RunFrames(2);
			var report = File.ReadAllText(Directory.GetFiles(ReportsFolder(), "*-General.txt").Single());
			Assert.Contains("Email: not-an-address", report);
			Assert.Contains("Lag", report);
		}

		private static void OpenProblemReport(DiContainer container)
		{
			GameHarness.Click("UIRoot/MainMenu/MainMenu(Clone)/Buttons/QuestionMark");
			GameHarness.RunFrames(2);
			Assert.True(container.Resolve<IOnlineHelpController>().IsShown);
			GameHarness.Click("UIRoot/MainMenu/OnlineHelp(Clone)/Items/Container/ProblemReport");
			GameHarness.RunFrames(2);
			Assert.NotNull(GameObject.Find(ModalPanel + "ReportProblem(Clone)"));
		}

		private static void Type(string input, string text)
		{
			GameObject.Find(ModalPanel + "ReportProblem(Clone)/" + input).GetComponent<UIInput>().Insert(text);
		}

		// The player's reports; the game files its own automatic ones (Auto) beside them.
		private static string ReportsFolder()
		{
			return Path.Combine(Application.persistentDataPath, "Reports");
		}
	}
}
