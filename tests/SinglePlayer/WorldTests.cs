using System.Linq;
using Planet.Controller.MainMenu.SinglePlayer;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Scripts.Enums;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent;
using Planet.Service.Singleplayer.Difficulty;
using Planet.Service.Tools;
using Planet.Tests.World;
using Planet.Tools.Map;
using Planet.View.MainMenu.SinglePlayer;
using UnityEngine;
using Xunit;
using Zenject;

namespace Planet.Tests.SinglePlayer
{
	/// <summary>Single-player worlds, from the main menu's single-player entry.</summary>
	public class WorldTests
	{
		private const string MenuButton = "UIRoot/Game/HUD/TopButtons(Clone)/MenuButton";
		private const string QuitButton = "UIRoot/Game/Windows/{0}/Content/9.QuitButton";

		/// <summary>
		/// A new survival world has terrain under the player; quitting saves it, the game started
		/// again lists it under its mode and plays it; deleting the world takes it off the list and
		/// off the disk.
		/// </summary>
		[Fact]
		public void WorldIsCreatedSavedListedLoadedAndDeleted()
		{
			using var world = new SurvivalWorld();
			var container = world.Container;
			var map = container.Resolve<IMap>();
			// The player is set down just above the generated ground and lands on it.
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(Cell(world.Player.Position) + new Vector3i(0, -1, 0)).Id != 0, 15), "no ground under the player");

			QuitToWorldList(container);
			var games = container.Resolve<INbtFileService>().GetSavedGames();
			Assert.Equal("World", Assert.Single(games).GameName);

			// The game started again lists the world under its mode and plays it.
			container = GameHarness.Restart();
			ShowWorldList(container);
			GameHarness.Click(ListItems(container).Single().gameObject);
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 30), "the saved world did not open");
			var player = container.Resolve<ISingleplayerPlayerHolder>().Player;
			Assert.True(GameHarness.RunUntil(() => player.IsActive, 40), "the saved world did not open");
			map = container.Resolve<IMap>();
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(Cell(player.Position) + new Vector3i(0, -1, 0)).Id != 0, 15), "no ground under the player in the saved world");

			QuitToWorldList(container);
			GameHarness.Click(ListItems(container).Single().Find("DeleteButton").gameObject);
			GameHarness.RunFrames(2);
			GameHarness.Click("UIRoot/ModalWindowsPanel/DialogWindow(Clone)/PositiveButton");
			GameHarness.RunFrames(2);
			Assert.Empty(ListItems(container));
			Assert.Empty(container.Resolve<INbtFileService>().GetSavedGames());
		}

		/// <summary>
		/// A new world made with a saved world's name and the other difficulty replaces it, once the
		/// overwrite is confirmed, with the difficulty chosen.
		/// </summary>
		[Fact]
		public void AWorldMadeOverASavedOneHasTheDifficultyChosen()
		{
			const string NewGame = "UIRoot/MainMenu/CreateNewGame(Clone)/";
			using var world = new SurvivalWorld();
			var container = world.Container;
			QuitToWorldList(container);

			GameHarness.Click("UIRoot/MainMenu/Singleplayer/CreateButton");
			// The window keeps the name last given.
			GameObject.Find(NewGame + "TextInput").GetComponent<UIInput>().value = "World";
			GameHarness.Click(NewGame + "DropDown");
			GameHarness.Click(NewGame + "DropDown/Items/Background/Grey/LightGrey/List/Peaceful");
			GameHarness.Click(NewGame + "PositiveButton");
			GameHarness.RunUntil(() => GameObject.Find("UIRoot/ModalWindowsPanel/DialogWindow(Clone)")?.activeInHierarchy == true, 5);
			GameHarness.Click("UIRoot/ModalWindowsPanel/DialogWindow(Clone)/PositiveButton");
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 30), "the new world did not open");
			var player = container.Resolve<ISingleplayerPlayerHolder>().Player;
			Assert.True(GameHarness.RunUntil(() => player.IsActive, 40), "the new world did not open");
			Assert.Equal(DifficultyType.Peaceful, container.Resolve<IGameDifficulty>().CurrentDifficulty);
		}

		/// <summary>A biome chosen by its label in the new world's list is the one the world is made of.</summary>
		[Fact]
		public void ANewWorldIsMadeOfTheBiomeChosen()
		{
			const string NewGame = "UIRoot/MainMenu/CreateNewGame(Clone)/";
			var container = GameHarness.Boot();
			ShowWorldList(container);
			GameHarness.Click("UIRoot/MainMenu/Singleplayer/CreateButton");
			GameObject.Find(NewGame + "TextInput").GetComponent<UIInput>().Insert("Cold");
			GameHarness.Click(NewGame + "DropDownBiome");
			GameHarness.Click(NewGame + "DropDownBiome/Items/Background/Grey/LightGrey/List/" + BiomeType.IcePlains.ToLocalizedString());
			GameHarness.Click(NewGame + "PositiveButton");
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 30), "the new world did not open");

			Assert.Equal((int) BiomeType.IcePlains, container.Resolve<IChunkProviderSettings>().FixedBiome);
		}

		internal static Vector3i Cell(Vector3 position)
		{
			return new Vector3i(Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), Mathf.FloorToInt(position.z));
		}

		/// <summary>The game menu's Quit, back to the list of worlds the player came from.</summary>
		internal static void QuitToWorldList(DiContainer container)
		{
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			GameHarness.Click(MenuButton);
			// The game menu is named with or without the engine's "(Clone)".
			string quit = null;
			GameHarness.RunUntil(() => GameObject.Find(quit = string.Format(QuitButton, "GameMenu")) != null || GameObject.Find(quit = string.Format(QuitButton, "GameMenu(Clone)")) != null, 5);
			GameHarness.Click(quit);
			var worlds = container.Resolve<ISingleplayerController>();
			Assert.True(GameHarness.RunUntil(() => worlds.IsShown && !state.IsOnMap(), 30), "not back at the list of worlds");
			GameHarness.RunFrames(40);
		}

		/// <summary>From the start to the list of survival worlds: the mode's tile on the main menu.</summary>
		internal static void ShowWorldList(DiContainer container)
		{
			GameHarness.ReachMainMenu(container);
			GameHarness.ChooseMode(container, GlobalGameType.SingleplayerSurvival);
			GameHarness.RunFrames(2);
		}

		/// <summary>The saved worlds' cards shown in the list.</summary>
		internal static Transform[] ListItems(DiContainer container)
		{
			var list = container.Resolve<ISingleplayerView>().ScrollView.transform;
			return Enumerable.Range(0, list.childCount).Select(list.GetChild).Where(t => t.gameObject.activeInHierarchy).ToArray();
		}
	}
}
