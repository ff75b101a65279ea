using Planet.Controller;
using Planet.Model.Audio;
using Planet.Model.Options;
using Planet.Service.Audio;
using UnityEngine;
using Xunit;
using Zenject;

namespace Planet.Tests.Systems
{
	/// <summary>
	/// Sounds as the game asks for them: the clip of the event is played on one of the audio
	/// service's sources. A shipped clip lasts a while; its blank placeholder is given a length so
	/// that playing can be told from stopped.
	/// </summary>
	public class AudioTests
	{
		[Fact]
		public void OptionsRowsClickUntilSoundIsTurnedOff()
		{
			var container = BootToMainMenu();
			var click = container.Resolve<IAudio>().ButtonClick;
			click.length = 10;
			var audio = container.Resolve<IAudioService>();
			var options = container.Resolve<IOptions>();
			UICamera.Notify(GameObject.Find("UIRoot/MainMenu/MainMenu(Clone)/Buttons/Options"), "OnClick", null);
			GameHarness.RunFrames(5);
			var window = GameObject.Find("UIRoot/Shared/Options(Clone)").transform;
			UICamera.Notify(window.Find("GroupsButtons/Background/Table/GraphicsAndSoundGroupButton").gameObject, "OnClick", null);
			var group = window.Find("Groups/Panel/GraphicsAndSoundGroup");
			Assert.True(group.gameObject.activeInHierarchy);

			UICamera.Notify(group.Find("EnableSound").gameObject, "OnClick", null);
			var source = GameObject.Find("AudioService").transform.GetComponentInChildren<AudioSource>();

			Assert.Same(click, source.clip);
			Assert.Equal(0.3f, source.volume);
			Assert.False(options.IsSoundEnabled);
			Assert.False(audio.IsPlaying(click));

			UICamera.Notify(group.Find("EnableSound").gameObject, "OnClick", null);

			Assert.True(options.IsSoundEnabled);
			Assert.False(audio.IsPlaying(click));

			UICamera.Notify(group.Find("EnableClouds").gameObject, "OnClick", null);

			Assert.True(audio.IsPlaying(click));
		}

		/// <summary>
		/// No server answers: the lost-connection dialog's Report leads to the main menu; the problem
		/// report is cancelled.
		/// </summary>
		private static DiContainer BootToMainMenu()
		{
			var container = GameHarness.Boot();
			Click("ThreeButtonsDialogWindow(Clone)", "NegativeButton", 60);
			Click("ReportProblem(Clone)", "NegativeButton", 10);
			var mainMenu = container.Resolve<IViewControllerManager>().MainMenuController;
			Assert.True(GameHarness.RunUntil(() => mainMenu.IsShown, 10));
			return container;
		}

		private static void Click(string window, string button, double seconds)
		{
			GameObject shown = null;
			Assert.True(GameHarness.RunUntil(() => (shown = GameObject.Find("UIRoot/ModalWindowsPanel/" + window)) != null && shown.activeInHierarchy, seconds));
			UICamera.Notify(shown.transform.Find(button).gameObject, "OnClick", null);
		}
	}
}
