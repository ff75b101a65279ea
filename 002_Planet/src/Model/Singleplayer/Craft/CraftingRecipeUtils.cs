/*
 * Fluent extension methods for building pCraftingRecipe objects: each writes one field on the
 * recipe it is given and returns that same instance, so calls can be chained. ResultMetadata needs
 * recipe.result.item to be set already.
 */
using protocol;
using pCraftingRecipeCategory = protocol.pCraftingRecipe.pCraftingRecipeCategory;

namespace Planet.Model.Singleplayer.Craft
{
	public static class CraftingRecipeUtils
	{
		public static pCraftingRecipe Category( this pCraftingRecipe recipe, pCraftingRecipeCategory category )
		{
			recipe.category = category;
			return recipe;
		}

		public static pCraftingRecipe CheckMetadata( this pCraftingRecipe recipe )
		{
			recipe.check_metadata = true;
			return recipe;
		}

		public static pCraftingRecipe Inventory( this pCraftingRecipe recipe )
		{
			// Marks the recipe as craftable without a workbench.
			recipe.requires_workbench = false;
			return recipe;
		}

		public static pCraftingRecipe ResultMetadata( this pCraftingRecipe recipe, int metadata )
		{
			recipe.result.item.metadata = metadata;
			return recipe;
		}

		public static pCraftingRecipe ResultSize( this pCraftingRecipe recipe, int size )
		{
			recipe.result.size = size;
			return recipe;
		}
	}
}
