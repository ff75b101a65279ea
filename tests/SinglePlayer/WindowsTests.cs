using System.Linq;
using Planet.Controller;
using Planet.Controller.Entity;
using Planet.Controller.Game;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Singleplayer;
using Planet.Service.Tools;
using Planet.Tests.World;
using Planet.Tools.Map;
using UnityEngine;
using Xunit;

namespace Planet.Tests.SinglePlayer
{
	/// <summary>
	/// The crafting, furnace, brewing stand, dropper, chest, sign and armour windows' work in a
	/// single-player survival world; the creative inventory window and the hotbar in a creative one.
	/// </summary>
	public class WindowsTests
	{
		private const int Log = 17;
		private const int Planks = 5;
		private const int Stone = 1;
		private const int Cobblestone = 4;
		private const int Chest = 54;
		private const int Furnace = 61;
		private const int BrewingStand = 117;
		private const int BrewingStandItem = 379;
		private const int Dropper = 158;
		private const int Sign = 323;
		private const int Coal = 263;
		private const int IronChestplate = 307;
		private const int Pumpkin = 86;
		private const string Palette = "BackgroundInner/Palette/ScrollView/ItemsGrid/";
		private const string FurnaceSlots = "BackgroundInner/RightSection/FurnaceSlots/";

		/// <summary>
		/// The craft window's recipe for planks can't be crafted without a log; with one it is, the
		/// craft (as the window's craft button sends it) gives its output and takes the log.
		/// </summary>
		[Fact]
		public void RecipeCraftsItsOutputFromItsIngredients()
		{
			using var world = new SurvivalWorld();
			var inventory = world.Player.SingleplayerInventory;
			int Count(int item) => inventory.MainInventory.Where(s => s?.Item?.Id == item).Sum(s => s.StackSize);
			var recipes = world.Resolve<ICraftRecipesService>();
			var recipe = recipes.AllRecipes.First(r => r.CraftingResult.Item.Id == Planks && r.Components.All(c => c.Item.Id == Log && c.ItemDamage == 0));
			Assert.False(recipe.CanBeCrafted(inventory.InventoryController));
			var items = world.Resolve<IItemStackFactory>();
			inventory.AddItemStackToInventory(items.CreateItemStack(Log, 1, 0));
			Assert.True(GameHarness.RunUntil(() => recipe.CanBeCrafted(inventory.InventoryController), 15), "a log doesn't make the planks craftable: logs " + Count(Log));
			recipes.Craft(recipe);
			Assert.True(GameHarness.RunUntil(() => Count(Planks) == recipe.CraftingResult.StackSize, 15), "no planks crafted");
			Assert.Equal(0, Count(Log));
			Assert.False(recipe.CanBeCrafted(inventory.InventoryController));
		}

		/// <summary>
		/// A recipe crafted (as the window's craft button sends it) from its ingredients, given as
		/// id and count pairs, uses them up and gives its own count: one flint and steel from an iron
		/// ingot and a flint, three ladders from seven sticks.
		/// </summary>
		[Theory]
		[InlineData(259, 1, new[] {265, 1, 318, 1})]
		[InlineData(65, 3, new[] {280, 7})]
		public void RecipeGivesItsCountFromItsIngredients(int result, int made, int[] ingredients)
		{
			using var world = new SurvivalWorld();
			for (var i = 0; i < ingredients.Length; i += 2)
				Give(world, ingredients[i], ingredients[i + 1]);
			var inventory = world.Resolve<IPlayerController>().InventoryController;
			var recipes = world.Resolve<ICraftRecipesService>();
			var recipe = recipes.AllRecipes.First(r => r.CraftingResult.Item.Id == result);
			Assert.True(GameHarness.RunUntil(() => recipe.CanBeCrafted(inventory), 15), "the ingredients don't make " + result + " craftable");
			recipes.Craft(recipe);
			Assert.True(GameHarness.RunUntil(() => Count(world, result) > 0, 15), "nothing crafted");
			GameHarness.RunFrames(5);
			Assert.Equal(made, Count(world, result));
			for (var i = 0; i < ingredients.Length; i += 2)
				Assert.Equal(0, Count(world, ingredients[i]));
		}

		/// <summary>
		/// A furnace the player places and opens takes a cobblestone into its source slot and a coal
		/// into its fuel slot from the window's palette, smelts the stone, and hands it over when
		/// its result slot is tapped.
		/// </summary>
		[Fact]
		public void FurnaceSmeltsWhatThePlayerPutsIn()
		{
			using var world = new SurvivalWorld();
			var ahead = ClearAhead(world);
			Give(world, Furnace, 1);
			Give(world, Cobblestone, 1);
			Give(world, Coal, 1);
			var furnace = PlaceAndOpen(world, ahead, Furnace);
			var window = Window("FurnaceWindow");
			Press(window, Palette + "0000");
			GameHarness.Click(window.transform.Find(FurnaceSlots + "0001/BackgroundSprite").gameObject);
			GameHarness.RunFrames(2);
			Press(window, Palette + "0000");
			Assert.True(GameHarness.RunUntil(() => furnace.Inventory[0]?.Item?.Id == Cobblestone, 15), "no cobblestone in the source slot");
			Assert.True(GameHarness.RunUntil(() => Count(world, Coal) == 0, 15), "no coal put in");

			// An item takes 200 ticks (10 s) to smelt; the world's clock runs faster here.
			EngineLoop.FixedStep = 0.25f;
			try
			{
				Assert.True(GameHarness.RunUntil(() => furnace.Inventory[2]?.Item?.Id == Stone, 30), "nothing smelted");
			}
			finally
			{
				EngineLoop.FixedStep = 0f;
			}

			Assert.True(furnace.Inventory[0].IsEmpty, "the cobblestone was not used up");
			var result = window.transform.Find(FurnaceSlots + "0002/BackgroundSprite").gameObject;
			// The window shows the result once the furnace's update has come; a tap before does nothing.
			Assert.True(GameHarness.RunUntil(() =>
			{
				GameHarness.Click(result);
				return GameHarness.RunUntil(() => Count(world, Stone) == 1, 1);
			}, 5), "the stone was not handed over");
			Assert.True(furnace.Inventory[2].IsEmpty);
		}

		/// <summary>
		/// A stack held down in the player's side of a placed chest's window goes into the chest;
		/// after the window is closed and the world saved and loaded again, the chest opened again
		/// still holds it and hands it back.
		/// </summary>
		[Fact]
		public void ChestKeepsAStackThroughASaveAndLoad()
		{
			using var world = new SurvivalWorld();
			var ahead = ClearAhead(world);
			Give(world, Chest, 1);
			Give(world, Cobblestone, 5);
			var chest = PlaceAndOpen(world, ahead, Chest);
			var window = Window("ChestWindow");
			// The chest took the hand's slot; the stack lies in the next.
			Assert.True(Hold(window, Palette + "0001", () => chest.Inventory[0]?.Item?.Id == Cobblestone && chest.Inventory[0].StackSize == 5 && Count(world, Cobblestone) == 0), "the stack is not in the chest");
			Assert.True(chest.Inventory[0].StackSize == 5 && Count(world, Cobblestone) == 0, "more than the stack moved");
			GameHarness.Click(window.transform.Find("BackgroundInner/TopStrip/CloseButton").gameObject);
			GameHarness.RunFrames(5);
			Assert.False(window.activeInHierarchy, "the window stayed open");

			var container = world.Container;
			WorldTests.QuitToWorldList(container);
			GameHarness.Click(WorldTests.ListItems(container).Single().gameObject);
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 30), "the saved world did not open");
			var player = container.Resolve<ISingleplayerPlayerHolder>().Player;
			Assert.True(GameHarness.RunUntil(() => player.IsActive, 40), "the saved world did not open");

			// Opened again from where the player stands in the loaded world, the chest hands the stack back.
			Land(world);
			chest = PlaceAndOpen(world, ahead, 0);
			window = Window("ChestWindow");
			Assert.True(chest.Inventory[0]?.Item?.Id == Cobblestone && chest.Inventory[0].StackSize == 5, "the loaded chest lost the stack");
			Assert.True(Hold(window, "BackgroundInner/ChestPalette/ScrollView/ItemsGrid/0000", () => Count(world, Cobblestone) == 5 && chest.Inventory[0].IsEmpty), "the stack did not come back");
			Assert.Equal(5, Count(world, Cobblestone));
		}

		/// <summary>
		/// A chest broken while its window is open: the window's close button still closes the
		/// window, and nothing is thrown for the chest's block entity that is gone.
		/// </summary>
		[Fact]
		public void AChestBrokenWhileOpenLetsItsWindowClose()
		{
			using var world = new SurvivalWorld();
			var ahead = ClearAhead(world);
			Give(world, Chest, 1);
			PlaceAndOpen(world, ahead, Chest);
			var window = Window("ChestWindow");
			var exceptions = GameHarness.LoggedExceptions();
			world.Put(ahead, 0);
			Assert.True(GameHarness.RunUntil(() => world.Resolve<ITileEntityService>().Get(Chunk.ToChunkPosition(ahead), Chunk.ToLocalPosition(ahead)) == null, 15), "the chest's block entity stayed");
			GameHarness.Click(window.transform.Find("BackgroundInner/TopStrip/CloseButton").gameObject);
			GameHarness.RunFrames(5);
			Assert.False(window.activeInHierarchy, "the window stayed open");
			Assert.Empty(exceptions);
		}

		/// <summary>
		/// A brewing stand the player places opens the brewing window; once it is closed and the
		/// stand broken, a dropper placed in its cell opens the dropper window.
		/// </summary>
		[Fact]
		public void BrewingStandAndDropperOpenTheirWindows()
		{
			using var world = new SurvivalWorld();
			var ahead = ClearAhead(world);
			Give(world, BrewingStandItem, 1);
			Assert.IsAssignableFrom<ISingleplayerBrewingStandTileEntity>(PlaceAndOpen(world, ahead, BrewingStand, true));
			var window = Window("BrewingWindow");
			GameHarness.Click(window.transform.Find("BackgroundInner/TopStrip/CloseButton").gameObject);
			GameHarness.RunFrames(5);
			Assert.False(window.activeInHierarchy, "the brewing window stayed open");

			// The stand is broken (covered by a stone first, as ClearAhead does), and its block entity goes.
			ahead = ClearAhead(world);
			Assert.True(GameHarness.RunUntil(() => world.Resolve<ITileEntityService>().Get(Chunk.ToChunkPosition(ahead), Chunk.ToLocalPosition(ahead)) == null, 15), "the brewing stand's block entity stayed");
			Give(world, Dropper, 1);
			Assert.IsType<SingleplayerDropperTileEntity>(PlaceAndOpen(world, ahead, Dropper));
			Window("DropperWindow");
		}

		/// <summary>
		/// One blaze powder pays for ten brews: a brewing stand fuelled with one brews a water bottle
		/// into an awkward potion with nether wart ten times, the tenth as well.
		/// </summary>
		[Fact]
		public void OneBlazePowderBrewsTenTimes()
		{
			using var world = new SurvivalWorld();
			var items = world.Resolve<IItemStackFactory>();
			var stand = new SingleplayerBrewingStandTileEntity(world.Resolve<IBrewingRecipesService>(), items);
			stand[4] = items.CreateItemStack(377, 1);
			for (var brew = 1; brew <= 10; brew++)
			{
				stand[0] = items.CreateItemStack(372, 1);
				stand[1] = items.CreateItemStack(373, 1, 0);
				for (var tick = 0; tick < 200; tick++)
					stand.Update();
				Assert.True(stand[1].ItemDamage == 16 && stand[0].IsEmpty, "brew " + brew + " did not finish");
			}
		}

		/// <summary>
		/// A wall sign put against a stone opens the sign window; the text typed and submitted there
		/// is the placed sign's title and is drawn on the sign (its text mesh is made), with no error
		/// logged for the sign's update.
		/// </summary>
		[Fact]
		public void SignKeepsTheTextTyped()
		{
			using var world = new SurvivalWorld();
			var errors = new System.Collections.Concurrent.ConcurrentQueue<string>();
			Application.logMessageReceivedThreaded += (condition, _, type) =>
			{
				if (type == LogType.Error && condition.Contains("SIGN"))
					errors.Enqueue(condition);
			};
			var ahead = ClearAhead(world);
			Give(world, Sign, 1);
			var hand = world.Resolve<IPlayerController>();
			Assert.True(GameHarness.RunUntil(() => hand.CurrentItem?.Item?.Id == Sign, 15), "the sign is not in the hand");
			world.Resolve<IBlockInteractionController>().Build(new Vector2(Screen.width / 2f, Screen.height / 2f), out _);
			var window = Window("SignWindow", false);
			var input = window.transform.Find("BackgroundInner/TextInput").GetComponent<UIInput>();
			input.Insert("Home");
			input.Submit();
			GameHarness.RunFrames(5);
			Assert.False(window.activeInHierarchy, "the sign window stayed open");

			var entities = world.Resolve<ITileEntityService>();
			Assert.True(GameHarness.RunUntil(() => (entities.Get(Chunk.ToChunkPosition(ahead), Chunk.ToLocalPosition(ahead)) as ISingleplayerSignTileEntity)?.Title == "Home", 15), "the sign has no title");
			Assert.Equal(68, world.Resolve<IMap>().GetBlockData(ahead).Id);
			var chunklet = world.Resolve<IMap>().GetChunk(Chunk.ToChunkPosition(ahead)).Chunklets[ahead.Y >> 4];
			Assert.True(GameHarness.RunUntil(() => chunklet.SignBlockText.ContainsKey(Chunklet.ToLocalPosition(ahead)), 15), "the text is not drawn on the sign");
			Assert.Empty(errors);
		}

		/// <summary>
		/// In a new creative world the inventory window (opened from the hotbar's inventory button)
		/// lists every item of the creative inventory, and the hotbar's second slot, tapped, is the
		/// one chosen.
		/// </summary>
		[Fact]
		public void CreativeInventoryListsItemsAndASecondHotbarSlotIsChosen()
		{
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);
			GameHarness.ChooseMode(container, Planet.Enums.GlobalGameType.SingleplayerCreative);
			GameHarness.Click("UIRoot/MainMenu/Singleplayer/CreateButton");
			GameObject.Find("UIRoot/MainMenu/CreateNewGame(Clone)/TextInput").GetComponent<UIInput>().Insert("World");
			GameHarness.Click("UIRoot/MainMenu/CreateNewGame(Clone)/PositiveButton");
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 30), "not on the map");
			var player = container.Resolve<ISingleplayerPlayerHolder>().Player;
			Assert.True(GameHarness.RunUntil(() => player.IsActive, 40), "the player was not activated");

			var hand = container.Resolve<IPlayerController>();
			var items = hand.InventoryController.Inventory.MainInventory.Count(s => s != null && !s.IsEmpty);
			Assert.True(items > 9, "the creative inventory holds " + items + " items");
			const string hotbar = "UIRoot/Game/Toolbox/Hotbar(Clone)/InnerBackground/";
			GameHarness.Click(hotbar + "ShowInventoryButton");
			var window = Window("InventoryWindow", false);
			Assert.Equal(items, window.transform.Find(Palette).childCount);

			GameHarness.Click(window.transform.Find("BackgroundInner/TopStrip/CloseButton").gameObject);
			GameHarness.RunFrames(5);
			GameHarness.Click(GameObject.Find(hotbar + "0001/BackgroundSprite"));
			Assert.True(GameHarness.RunUntil(() => hand.CurrentHotbarSlot == 1, 15), "the second hotbar slot was not chosen");
			Assert.Equal(hand.InventoryController.Inventory.MainInventory[1].Item.Id, hand.CurrentItem.Item.Id);
		}

		/// <summary>
		/// A chestplate the player gets is put on; in the armour window (opened from the hotbar's
		/// inventory button and the inventory's armour button) its icon takes it off into the
		/// inventory, and the inventory's chestplate tapped in the window's palette puts it on again.
		/// </summary>
		[Fact]
		public void ArmourWindowTakesOffAndPutsOnAChestplate()
		{
			using var world = new SurvivalWorld();
			var armour = world.Player.SingleplayerInventory;
			var inventory = world.Resolve<IPlayerController>().InventoryController.Inventory;
			bool Worn() => inventory.ArmorInventory[1]?.Item?.Id == IronChestplate && armour.TotalArmorValue > 0 && Count(world, IronChestplate) == 0;
			Land(world);
			Give(world, IronChestplate, 1);
			Assert.True(GameHarness.RunUntil(Worn, 15), "the chestplate got is not worn");

			GameHarness.Click("UIRoot/Game/Toolbox/Hotbar(Clone)/InnerBackground/ShowInventoryButton");
			GameHarness.RunFrames(5);
			GameHarness.Click("UIRoot/Game/Toolbox/SurvivalInventoryWindow(Clone)/BackgroundInner/Buttons/ArmorButton");
			var window = Window("ArmorWindow", false);
			GameHarness.Click(window.transform.Find("BackgroundInner/Icons/Table/1/BackgroundSprite").gameObject);
			Assert.True(GameHarness.RunUntil(() => Count(world, IronChestplate) == 1 && inventory.ArmorInventory[1].IsEmpty && armour.TotalArmorValue == 0, 15), "the chestplate was not taken off");
			GameHarness.RunFrames(5);
			GameHarness.Click(window.transform.Find(Palette + "0000/BackgroundSprite").gameObject);
			Assert.True(GameHarness.RunUntil(Worn, 15), "the chestplate was not put on again");
		}

		/// <summary>
		/// A pumpkin put on from the armour window's palette, with the boots slot empty, is worn on
		/// the head of the player seen in third person, and is gone from it once taken off again.
		/// </summary>
		[Fact]
		public void PumpkinPutOnIsWornOnTheHeadUntilTakenOff()
		{
			using var world = new SurvivalWorld();
			var inventory = world.Resolve<IPlayerController>().InventoryController.Inventory;
			Land(world);
			GameHarness.Click("UIRoot/Game/HUD/TopButtons(Clone)/CameraButton");
			GameHarness.RunFrames(5);
			var head = GameObject.Find("Player(Clone)/PlayerModel(Clone)").transform.Find("model/spin/body_spinner/head/head_item").gameObject;
			Give(world, Pumpkin, 1);
			GameHarness.Click("UIRoot/Game/Toolbox/Hotbar(Clone)/InnerBackground/ShowInventoryButton");
			GameHarness.RunFrames(5);
			GameHarness.Click("UIRoot/Game/Toolbox/SurvivalInventoryWindow(Clone)/BackgroundInner/Buttons/ArmorButton");
			var window = Window("ArmorWindow", false);
			GameHarness.Click(window.transform.Find(Palette + "0000/BackgroundSprite").gameObject);
			Assert.True(GameHarness.RunUntil(() => inventory.ArmorInventory[0]?.Item?.Id == Pumpkin && head.activeSelf, 15), "the pumpkin is not worn on the head");
			GameHarness.RunFrames(5);
			GameHarness.Click(window.transform.Find("BackgroundInner/Icons/Table/0/BackgroundSprite").gameObject);
			Assert.True(GameHarness.RunUntil(() => inventory.ArmorInventory[0].IsEmpty && Count(world, Pumpkin) == 1, 15), "the pumpkin was not taken off");
			GameHarness.RunFrames(5);
			Assert.False(head.activeSelf, "the pumpkin stayed on the head");
		}

		/// <summary>Gives the player items as the single-player server's give command does (its chat action).</summary>
		internal static void Give(SurvivalWorld world, int item, int count)
		{
			world.Actions.ChatAction($"[FFFFFF]/giveme {item} {count} 0");
			GameHarness.RunFrames(2);
		}

		/// <summary>How many of the item the player's inventory (as the game shows it) holds.</summary>
		private static int Count(SurvivalWorld world, int item)
		{
			var inventory = world.Resolve<IPlayerController>().InventoryController.Inventory;
			return inventory.MainInventory.Where(s => s?.Item?.Id == item).Sum(s => s.StackSize);
		}

		/// <summary>Runs until the player stands still on the ground.</summary>
		private static void Land(SurvivalWorld world)
		{
			var map = world.Resolve<IMap>();
			var player = world.Resolve<ISingleplayerPlayerHolder>().Player;
			var height = float.NaN;
			bool Landed()
			{
				var last = height;
				GameHarness.RunFrames(5);
				height = player.Position.y;
				return last == height && map.GetBlockData(WorldTests.Cell(player.Position) + new Vector3i(0, -1, 0)).Id != 0;
			}

			Assert.True(GameHarness.RunUntil(Landed, 15), "the player did not land");
		}

		/// <summary>
		/// Once the player has landed, clears the cell in front of its head, with a stone behind to
		/// put a block against, and returns it. (Set before the player gets the block, with an
		/// empty hand: the server takes a put block from the hand. Whatever stood there is covered
		/// by a stone first, which a hand's dig drops nothing of, so no drop comes into the hand.
		/// A tap puts nothing until the chunks around are ready, which in a new world may be later.)
		/// </summary>
		private static Vector3i ClearAhead(SurvivalWorld world)
		{
			Land(world);
			var ahead = WorldTests.Cell(world.Resolve<ISingleplayerPlayerHolder>().Player.Position) + new Vector3i(0, 1, 1);
			Assert.True(GameHarness.RunUntil(() => world.Resolve<IMap>().CheckIsNeighborChunksReady(Chunk.ToChunkPosition(ahead)) == Planet.Enums.NeighborChunkStatus.AllChunksReady, 15), "the chunks around are not ready");
			world.Put(ahead, Stone);
			world.Put(ahead, 0);
			world.Put(ahead + new Vector3i(0, 0, 1), Stone);
			return ahead;
		}

		/// <summary>
		/// The block in the hand (unless 0) put at the cell ahead by a tap, then that block opened by
		/// a tap; a block selected by its base slab only (the brewing stand) is tapped with the player
		/// looking down at that slab, and level again afterwards. Returns the block entity the
		/// single-player server keeps for it.
		/// </summary>
		private static ISingleplayerTileEntity PlaceAndOpen(SurvivalWorld world, Vector3i ahead, int block, bool lookDown = false)
		{
			var map = world.Resolve<IMap>();
			var taps = world.Resolve<IBlockInteractionController>();
			var hand = world.Resolve<IPlayerController>();
			var crosshair = new Vector2(Screen.width / 2f, Screen.height / 2f);
			if (block != 0)
			{
				Assert.True(GameHarness.RunUntil(() => hand.CurrentItem?.Item?.BlockId == block, 15), "the block is not in the hand");
				taps.Build(crosshair, out _);
				Assert.True(GameHarness.RunUntil(() => map.GetBlockData(ahead).Id == block, 15), "the block was not placed");
			}

			var entities = world.Resolve<ITileEntityService>();
			ISingleplayerTileEntity entity = null;
			Assert.True(GameHarness.RunUntil(() => (entity = entities.Get(Chunk.ToChunkPosition(ahead), Chunk.ToLocalPosition(ahead))) != null, 15), "no block entity");
			var yaw = (int) hand.CurrentRotationY;
			if (lookDown)
			{
				var eye = hand.ScreenPointToRay(crosshair).origin;
				var slab = (Vector3) ahead + new Vector3(0.5f, 0.125f, 0.5f);
				hand.SetRotation(Mathf.RoundToInt(Mathf.Atan2(eye.y - slab.y, slab.z - eye.z) * Mathf.Rad2Deg), yaw);
			}

			taps.Build(crosshair, out _);
			if (lookDown)
			{
				hand.SetRotation(0, yaw);
			}

			return entity;
		}

		/// <summary>The toolbox window of the name once shown (a block entity's with its contents: its spinner gone).</summary>
		private static GameObject Window(string name, bool blockEntity = true)
		{
			GameObject window = null;
			Assert.True(GameHarness.RunUntil(() => (window = GameHarness.Shown("UIRoot/Game/Toolbox", name)) != null && !(blockEntity && window.transform.Find("SpinnerPanel").GetComponent<UIPanel>().enabled), 15), name + " not shown");
			GameHarness.RunFrames(2);
			return window;
		}

		/// <summary>A short tap on a palette slot of the window: one item moves.</summary>
		private static void Press(GameObject window, string slot)
		{
			var target = window.transform.Find(slot + "/BackgroundSprite").gameObject;
			UICamera.Notify(target, "OnPress", true);
			GameHarness.RunFrames(1);
			UICamera.Notify(target, "OnPress", false);
			GameHarness.RunFrames(2);
		}

		/// <summary>
		/// A palette slot of the window held down past the long press (2 s), when the whole stack
		/// moves, and let go once it has moved; returns whether it did.
		/// </summary>
		private static bool Hold(GameObject window, string slot, System.Func<bool> moved)
		{
			var target = window.transform.Find(slot + "/BackgroundSprite").gameObject;
			UICamera.Notify(target, "OnPress", true);
			var done = GameHarness.RunUntil(moved, 10);
			GameHarness.RunFrames(5);
			UICamera.Notify(target, "OnPress", false);
			GameHarness.RunFrames(2);
			return done;
		}
	}
}
