/*
 * Contract for brewing: check whether an ingredient and a potion base can combine, and get the
 * resulting stack.
 */
using Planet.Model.Map.Item;

namespace Planet.Controller
{
	public interface IBrewingRecipesService
	{
		bool CheckBrewingPossible(ItemStack ingredient, ItemStack potionBase);
		ItemStack GetBrewingResult(ItemStack ingredient, ItemStack potionBase);
	}
}
