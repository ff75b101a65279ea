/*
 * Describes one crafting recipe: the result stack, the component stacks it needs, its tool, group
 * and category, and a localized description. It can also check a player's main inventory for the
 * components. The short constructor forwards to the full one with fixed defaults, and CanBeCrafted
 * is the only member that reads the inventory.
 */
using System;
using Planet.Enums;
using Planet.Model.Map.Item;
using Planet.Tools;
using Planet.Controller.Inventory;

namespace Planet.Model.Craft
{
	public class Recipe : IRecipe
	{
		private readonly CraftingTool _craftingTool;
		private readonly string _descriptionKey;
		private ItemStack _craftingResult;

		/// <summary>
		/// Defaults are no craft group, the furnace tool (so RequiresWorkbench is false), recipe id
		/// -1 and the StubBlocks category.
		/// </summary>
		public Recipe(ItemStack craftResult, string descriptionKey, bool checkMetadata, params ItemStack[] components)
			: this(craftResult, CraftGroup.None, CraftingTool.Furnace, descriptionKey, -1, checkMetadata, ItemCategory.StubBlocks, components)
		{
		}

		public Recipe(ItemStack craftResult, CraftGroup craftGroup, CraftingTool craftingTool, string descriptionKey, int recipeId, bool checkMetadata, ItemCategory itemCategory, params ItemStack[] components)
		{
			CraftingResult = craftResult;
			RecipeId = recipeId;
			CraftGroup = craftGroup;
			Components = components;
			_craftingTool = craftingTool;
			CheckMetadata = checkMetadata;
			ItemCategory = itemCategory;

			// The key joins the given prefix with the result item's id, e.g. prefix "recipe" and
			// id 58 give "recipe_58", so craftResult and its Item must be non-null here.
			_descriptionKey = string.Format("{0}_{1}", descriptionKey, craftResult.Item.Id);
		}

		public bool CheckMetadata { get; private set; }

		public ItemStack[] Components { get; private set; }

		public CraftGroup CraftGroup { get; private set; }

		public ItemStack CraftingResult
		{
			get { return _craftingResult.Clone(); }
			private set { _craftingResult = value; }
		}

		public string Description
		{
			get { return LangResources.Get(_descriptionKey, "Recipes"); }
		}

		public ItemCategory ItemCategory { get; private set; }

		public int RecipeId { get; private set; }

		public bool RequiresWorkbench { get { return _craftingTool == CraftingTool.Workbench; } }

		/// <summary>
		/// Returns false at the first component whose count is short. With no components it returns
		/// true.
		/// </summary>
		public bool CanBeCrafted(IPlayerInventoryController inventoryController)
		{
			for (int i = 0; i < Components.Length; i++)
			{
				var componentsItem = Components[i];
				try
				{
					// CheckMetadata decides whether ItemDamage must also match when counting.
					if (inventoryController.GetMainInventoryItemCount(componentsItem.Item.Id, componentsItem.ItemDamage, CheckMetadata) < componentsItem.StackSize)
					{
						return false;
					}
				}
				catch (Exception)
				{
					// A failing lookup is only logged, so that component does not stop the recipe
					// from counting as craftable.
					SLogger.LogError(componentsItem.ItemName);
				}
			}
			return true;
		}
	}
}
