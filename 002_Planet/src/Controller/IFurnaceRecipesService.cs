/*
 * Releasable furnace contract. It offers an init call, fuel and source checks on stacks, and
 * lookups of smelting recipes, results and descriptions, keyed by stack or by result item id.
 */
using Planet.Model.Craft;
using Planet.Model.Map.Item;
using Zenjector.Interface;

namespace Planet.Controller
{
    public interface IFurnaceRecipesService : IReleasable
    {
        string GetDescriptionRecipe(short resultItemId);

        IRecipe GetSmeltingRecipe(ItemStack itemStack);

        ItemStack GetSmeltingResult(ItemStack itemStack);

        void InitFurnaceRecipes();

        bool ItemIsFuel(ItemStack itemStack);

        bool ItemIsSource(ItemStack itemStack);
    }
}
