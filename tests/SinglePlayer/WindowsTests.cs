using System.Linq;
using Planet.Controller;
using Planet.Model.Map.Item;
using Planet.Tests.World;
using Xunit;

namespace Planet.Tests.SinglePlayer
{
	/// <summary>Job 12: the crafting window's work in a single-player survival world.</summary>
	public class WindowsTests
	{
		private const int Log = 17;
		private const int Planks = 5;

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
			Assert.True(GameHarness.RunUntil(() => recipe.CanBeCrafted(inventory.InventoryController), 2), "a log doesn't make the planks craftable: logs " + Count(Log));
			recipes.Craft(recipe);
			Assert.True(GameHarness.RunUntil(() => Count(Planks) == recipe.CraftingResult.StackSize, 2), "no planks crafted");
			Assert.Equal(0, Count(Log));
			Assert.False(recipe.CanBeCrafted(inventory.InventoryController));
		}
	}
}

