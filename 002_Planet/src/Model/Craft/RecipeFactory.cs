/*
 * Turns the recipe entries of the protocol setup settings into recipe objects for crafting and for
 * the furnace. Each entry's result and ingredients become item stacks through the item stack
 * factory. They then pass through ValidateItemStack, which rejects unknown items, invalid metadata
 * and results lacking a localization entry. Entries that fail are left out rather than raising.
 * Crafting entries also get a craft group from their protocol category and a crafting tool from
 * their workbench flag, and any exception while building one is logged and that entry skipped.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using protocol;
using pCraftingRecipeCategory = protocol.pCraftingRecipe.pCraftingRecipeCategory;
using Zenjector.Interface;

namespace Planet.Model.Craft
{
    public class RecipeFactory : IRecipeFactory, IReleasable
    {
        /// <summary>
        /// Each prefix is handed to Recipe and is also joined with the result item id to form the
        /// localization key checked in the Recipes section, for example CraftRecipe_ followed by
        /// the id.
        /// </summary>
        private const string CraftDescriptionPrefix = "CraftRecipe";
        private const string FurnaceDescriptionPrefix = "FurnaceRecipe";

        private readonly IItemSet _itemSet;
        private readonly IItemStackFactory _itemStackFactory;
        private readonly IToolsService _toolsService;

        public RecipeFactory(IToolsService toolsService, IItemStackFactory itemStackFactory, IItemSet itemSet)
        {
            _toolsService = toolsService;
            _itemStackFactory = itemStackFactory;
            _itemSet = itemSet;
        }

        /// <summary>
        /// Every furnace recipe gets a single ingredient and a result, both with count 1, and the
        /// ingredient_requires_metadata flag is passed on to the recipe.
        /// </summary>
        public List<IRecipe> CreateFurnaceRecipes()
        {
            List<IRecipe> recipes = new List<IRecipe>();

            for (int i = 0; i < _toolsService.SetupProtocolSettings.FurnaceRecipes.Count; i++)
            {
                pFurnaceRecipe pCraftingRecipe = _toolsService.SetupProtocolSettings.FurnaceRecipes[i];
                pItem pItemStack = pCraftingRecipe.result;

                ItemStack result = _itemStackFactory.CreateItemStack(pItemStack.type, (byte)1,
                    pItemStack.metadata, null);

                ItemStack ingredient = _itemStackFactory.CreateItemStack(pCraftingRecipe.ingredient.type, 1,
                   pCraftingRecipe.ingredient.metadata, null);

                // true selects the furnace prefix for the localization check.
                if (ValidateItemStack(result, true, ingredient))
                {
                    recipes.Add(new Recipe(result, FurnaceDescriptionPrefix, pCraftingRecipe.ingredient_requires_metadata,ingredient));
                }
            }
            return recipes;
        }

        public List<IRecipe> CreateRecipes()
        {
            List<IRecipe> recipes = new List<IRecipe>();

            for (int i = 0; i < _toolsService.SetupProtocolSettings.CraftRecipes.Count; i++)
            {
                pCraftingRecipe pCraftingRecipe = _toolsService.SetupProtocolSettings.CraftRecipes[i];
                pItemStack pItemStack = pCraftingRecipe.result;
                List<pItemStack> pIngredients = pCraftingRecipe.ingredients;

                // Ingredient stacks keep the protocol order and size, with the size narrowed to
                // byte.
                ItemStack[] ingredients = new ItemStack[pIngredients.Count];
                for (int j = 0; j < pIngredients.Count; j++)
                {
                    ingredients[j] = _itemStackFactory.CreateItemStack(pIngredients[j].item.type, 
                        (byte)pIngredients[j].size, pIngredients[j].item.metadata, null);
                }

                ItemStack result = _itemStackFactory.CreateItemStack(pItemStack.item.type, (byte)pItemStack.size,
                        pItemStack.item.metadata, null);

                // Validation runs before the category is mapped, so invalid entries never reach
                // Recipe.
                if (ValidateItemStack(result, false, ingredients))
                {

                    CraftGroup group;
                    // Combat maps to Armor, and miscellaneous and any unlisted category fall back
                    // to Other.
                    switch (pCraftingRecipe.category)
                    {
                        case pCraftingRecipeCategory.RECIPE_CATEGORY_BLOCK:
                            group = CraftGroup.Block;
                            break;
                        case pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS:
                            group = CraftGroup.Tool;
                            break;
                        case pCraftingRecipeCategory.RECIPE_CATEGORY_COMBAT:
                            group = CraftGroup.Armor;
                            break;
                        case pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD:
                            group = CraftGroup.Food;
                            break;
                        case pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS:
                            group = CraftGroup.Other;
                            break;
                        default:
                            group = CraftGroup.Other;
                            break;
                    }
                    // Both the item set lookup and the Recipe construction sit inside the try. An
                    // exception drops only this recipe and logs the result item type, and the loop
                    // goes on.
                    try
                    {
                        ItemCategory desireResultItemCategory = _itemSet[pItemStack.item.type].ItemCategory;
                        recipes.Add(new Recipe(result, group,
                            pCraftingRecipe.requires_workbench ? CraftingTool.Workbench : CraftingTool.Inventory, CraftDescriptionPrefix, pCraftingRecipe.id,
                            pCraftingRecipe.check_metadata, desireResultItemCategory, ingredients));
                    }
                    catch (Exception e)
                    {
                        SLogger.LogError($"{e.Message} [result.item_type: {pItemStack.item.type}] ");
                    }
                }
            }

            return recipes;
        }

        /// <summary>
        /// Returns null because there are no further releasables to hand back.
        /// </summary>
        public IList<IReleasable> Release()
        {
            return null;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. The result must be a known item with
        /// valid metadata and a localization entry, and then every component must be a known item
        /// with valid metadata. Unknown items fail silently, bad metadata logs a warning and a
        /// missing localization logs an error.
        /// </summary>
        private bool ValidateItemStack(ItemStack itemStack, bool isFurnaceRecipe, params ItemStack[] components)
        {
            if (itemStack.Item is UnknownItem)
            {
                return false;
            }
            if (!itemStack.Item.IsValidMetadata(itemStack.ItemDamage))
            {
                // The message is passed as a lambda, so the string is only built if the logger
                // uses it.
                SLogger.LogWarning(SLogger.LogComponents.Blocks,
                    () => "Item metadata not found. Item: " + itemStack.ItemName + "; metadata: " + itemStack.ItemDamage);
                return false;
            }
            if (!LanguageWrapper.Exist((isFurnaceRecipe ? FurnaceDescriptionPrefix : CraftDescriptionPrefix) + "_" + itemStack.Item.Id, "Recipes"))
            {
                SLogger.LogError("Missing localization for: " + (isFurnaceRecipe ? FurnaceDescriptionPrefix : CraftDescriptionPrefix) + "_" + itemStack.Item.Id);
                return false;
            }
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i].Item is UnknownItem)
                {
                    return false;
                }
                if (!components[i].Item.IsValidMetadata(components[i].ItemDamage))
                {
                    SLogger.LogWarning(SLogger.LogComponents.Blocks,
                    () => "Item metadata not found. Item: " + components[i].ItemName + "; metadata: " + components[i].ItemDamage);
                    return false;
                }
            }
            return true;
        }
    }
}
