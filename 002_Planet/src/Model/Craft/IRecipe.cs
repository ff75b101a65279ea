/*
 * Describes one crafting recipe: its component stacks, result stack, craft group, category, id and
 * flags. CanBeCrafted checks the recipe against a player's inventory controller.
 */
using Planet.Enums;
using Planet.Controller.Inventory;
using Planet.Model.Map.Item;

namespace Planet.Model.Craft
{
	public interface IRecipe
	{
		bool CheckMetadata
		{
			get;
		}
		ItemStack[] Components
		{
			get;
		}
		CraftGroup CraftGroup
		{
			get;
		}
		ItemStack CraftingResult
		{
			get;
		}
		string Description
		{
			get;
		}
		ItemCategory ItemCategory
		{
			get;
		}
		int RecipeId
		{
			get;
		}
		bool RequiresWorkbench
		{
			get;
		}
		bool CanBeCrafted(IPlayerInventoryController inventoryController);
	}
}
