/*
 * Tests that drive the options window and the main menu's language list by clicking UI objects
 * through GameHarness, then check the stored settings held by IOptions. GameHarness.Boot or
 * Restart returns the dependency container, and ReachMainMenu must run before any click, since
 * every path starts from the menu or the options prefab it spawns. The restart test resolves
 * IOptions again from the container Restart returns, so the values it checks are the ones reloaded
 * after the restart. The dialog tests find modal windows under the modal panel by their clone
 * names.
 */
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.ModalWindowsService;
using Planet.Service.Options;
using UnityEngine;
using Xunit;
using static Planet.Tests.Interface.InterfaceFlow;

namespace Planet.Tests.Interface
{
	/// <summary>
	/// The options window (graphics, sound, controls, camera, texture pack) and the main
	/// menu's language list.
	/// </summary>
	public class OptionsTests
	{
		/// <summary>
		/// Every path below is built on this one, so a renamed options prefab breaks all three
		/// constants.
		/// </summary>
		private const string OptionsPath = "UIRoot/Shared/Options(Clone)/";
		private const string GroupButtonsPath = OptionsPath + "GroupsButtons/Background/Table/";
		private const string GroupsPath = OptionsPath + "Groups/Panel/";

		[Fact]
		public void SettingsChosenInTheWindowsAreKeptAfterARestart()
		{
			var container = GameHarness.Boot();
			var mainMenu = GameHarness.ReachMainMenu(container);

			// The drop-down is opened first so that its Deutsch list item can be clicked.
			GameHarness.Click(MainMenuPath + "DropDown");
			GameHarness.Click(MainMenuPath + "DropDown/Items/Background/Grey/LightGrey/List/Deutsch");

			GameHarness.Click(MainMenuPath + "Buttons/Options");
			Assert.False(mainMenu.IsShown);
			GameHarness.Click(GroupButtonsPath + "GraphicsAndSoundGroupButton");
			GameHarness.Click(GroupsPath + "GraphicsAndSoundGroup/EnableClouds");
			GameHarness.Click(GroupsPath + "GraphicsAndSoundGroup/FancyGraphics");
			GameHarness.Click(GroupsPath + "GraphicsAndSoundGroup/EnableSound");
			// The sliders are set directly, not clicked; the asserts after the restart show 0
			// stored as a look radius of 2 and 0.5 as a field of view of 70.
			GameObject.Find(GroupsPath + "GraphicsAndSoundGroup/ViewDistance/SliderItem/Slider").GetComponent<UISlider>().value = 0f;
			GameObject.Find(GroupsPath + "GraphicsAndSoundGroup/FieldOfView/SliderItem/Slider").GetComponent<UISlider>().value = 0.5f;
			GameHarness.Click(GroupButtonsPath + "ControlsGroupButton");
			GameHarness.Click(GroupsPath + "ControlsGroup/InvertYAxis");
			GameHarness.Click(GroupButtonsPath + "TexturePackGroupButton");
			GameHarness.Click(GroupsPath + "TexturePackGroup/Tron");
			// Back closes the options window, and the assert after it shows the main menu shown
			// again.
			GameHarness.Click(OptionsPath + "BackButton");
			Assert.True(mainMenu.IsShown);

			// Restart hands back a new container, so the options below are resolved from it and
			// not from the first boot.
			container = GameHarness.Restart();
			GameHarness.ReachMainMenu(container);

			var options = container.Resolve<IOptions>();
			Assert.False(options.EnableClouds);
			Assert.False(options.FancyGraphics);
			Assert.False(options.IsSoundEnabled);
			Assert.Equal(2, options.ChunkletLookRadius);
			Assert.Equal(70, options.FieldOfView);
			Assert.True(options.InvertYAxis);
			Assert.Equal(TexturePack.Tron, options.TexturePack);
			// The language is kept as its code, and the drop-down label shows its name again after
			// the restart.
			Assert.Equal("de", options.CurrentLanguage);
			Assert.Equal("Deutsch", GameObject.Find(MainMenuPath + "DropDown/Label").GetComponent<UILabel>().text);
		}

		/// <summary>
		/// A sound volume above the window's 0.3, which the options service takes, is the same
		/// after a restart.
		/// </summary>
		[Fact]
		public void ALouderSoundVolumeIsKeptAfterARestart()
		{
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);
			// The volume goes through the service directly, without any window clicks.
			container.Resolve<IOptionsService>().SetSoundVolume(0.8f);

			container = GameHarness.Restart();
			GameHarness.ReachMainMenu(container);

			Assert.Equal(0.8f, container.Resolve<IOptions>().SoundVolume);
		}

		/// <summary>
		/// Restore defaults asks first; on OK the settings go back to their defaults while the
		/// player's identity stays.
		/// </summary>
		[Theory]
		[InlineData("PositiveButton", true)]
		[InlineData("NegativeButton", false)]
		public void RestoreDefaultsAsksFirst(string answer, bool cloudsAfter)
		{
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);
			var options = container.Resolve<IOptions>();
			// Captured before the restore, so the last assert can check that the identity survived
			// it.
			var identifier = options.UniqueIdentifier;

			GameHarness.Click(MainMenuPath + "Buttons/Options");
			GameHarness.Click(GroupButtonsPath + "GraphicsAndSoundGroupButton");
			GameHarness.Click(GroupsPath + "GraphicsAndSoundGroup/EnableClouds");
			// The click turned clouds off, so a restore shows up as a return to true.
			Assert.False(options.EnableClouds);
			GameHarness.Click(GroupButtonsPath + "ProfileGroupButton");
			GameHarness.Click(GroupsPath + "ProfileGroup/RestoreDefaults");
			// With PositiveButton the defaults come back and clouds read true; with NegativeButton
			// nothing is restored and the false set above stays.
			GameHarness.Click("UIRoot/ModalWindowsPanel/DialogWindow(Clone)/" + answer);

			Assert.Equal(cloudsAfter, options.EnableClouds);
			Assert.Equal(identifier, options.UniqueIdentifier);
		}

		/// <summary>
		/// A parental-control code still awaited opens the code window; its Send again closes it
		/// (off the modal stack) for the window that asks where to send.
		/// </summary>
		[Fact]
		public void SendAgainClosesTheParentalControlCodeWindow()
		{
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);
			// Setting a code makes one awaited, so the ParentalControl button opens the
			// multiple-input window.
			container.Resolve<IOptionsService>().SetParentalControlConfirmationCode(1234);
			var codeWindow = container.Resolve<IWindowsService>().MultipleInputWindowController;

			GameHarness.Click(MainMenuPath + "Buttons/Options");
			GameHarness.Click(GroupButtonsPath + "ProfileGroupButton");
			GameHarness.Click(GroupsPath + "ProfileGroup/ParentalControl");
			Assert.True(codeWindow.IsShown);
			GameHarness.Click("UIRoot/ModalWindowsPanel/MultipleInputWindow(Clone)/NeutralButton");

			// The new window is looked up by name among the modal panel's shown children.
			Assert.NotNull(GameHarness.Shown("UIRoot/ModalWindowsPanel", "InputWindow"));
			// Closing must also take the code window off the modal stack, not just hide it.
			Assert.False(container.Resolve<IModalViewStack>().Contains(codeWindow));
		}
	}
}
