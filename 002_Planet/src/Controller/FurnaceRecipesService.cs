using System.Collections.Generic;
using System.Linq;
using Planet.Model.Craft;
using Planet.Model.Map.Item;
using Zenjector.Interface;

namespace Planet.Controller
{
    /// <summary>
    /// Furnace recipes built by the recipe factory from the current setup settings. A lookup
    /// before InitFurnaceRecipes builds the list itself; Release drops it so the next use rebuilds
    /// it from the settings then in force.
    /// </summary>
    public class FurnaceRecipesService : IFurnaceRecipesService
    {
        private readonly IRecipeFactory _recipeFactory;

        private List<IRecipe> _recipes;

        public FurnaceRecipesService(IRecipeFactory recipeFactory)
        {
            _recipeFactory = recipeFactory;
        }

        private List<IRecipe> Recipes
        {
            get
            {
                if (_recipes == null)
                    InitFurnaceRecipes();
                return _recipes;
            }
        }

        /// <summary>
        /// The description of the recipe that smelts into the given item, or an empty string when
        /// no recipe gives it.
        /// </summary>
        public string GetDescriptionRecipe(short resultItemId)
        {
            var recipe = Recipes.FirstOrDefault(r => r.CraftingResult.Item.Id == resultItemId);
            return recipe == null ? string.Empty : recipe.Description;
        }

        /// <summary>
        /// A furnace recipe has one ingredient; metadata is compared only when the recipe asks for
        /// it. Returns null for an empty stack or an item nothing smelts from.
        /// </summary>
        public IRecipe GetSmeltingRecipe(ItemStack itemStack)
        {
            if (itemStack == null || itemStack.IsEmpty)
                return null;

            return Recipes.FirstOrDefault(r => r.Components.Any(c => c.Item.Id == itemStack.Item.Id &&
                                                                     (!r.CheckMetadata || c.ItemDamage == itemStack.ItemDamage)));
        }

        /// <summary>
        /// ItemStack.Empty when the item cannot be smelted.
        /// </summary>
        public ItemStack GetSmeltingResult(ItemStack itemStack)
        {
            var recipe = GetSmeltingRecipe(itemStack);
            return recipe == null ? ItemStack.Empty : recipe.CraftingResult;
        }

        public void InitFurnaceRecipes()
        {
            _recipes = _recipeFactory.CreateFurnaceRecipes();
        }

        /// <summary>
        /// Any item with a burn time can go in the fuel slot.
        /// </summary>
        public bool ItemIsFuel(ItemStack itemStack)
        {
            return itemStack != null && !itemStack.IsEmpty && itemStack.Item.FuelTime > 0;
        }

        public bool ItemIsSource(ItemStack itemStack)
        {
            return GetSmeltingRecipe(itemStack) != null;
        }

        public IList<IReleasable> Release()
        {
            _recipes = null;
            return new List<IReleasable>();
        }
    }
}
