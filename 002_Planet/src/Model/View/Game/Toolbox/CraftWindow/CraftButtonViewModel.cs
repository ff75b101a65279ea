/*
 * Two plain holders whose values stay at their defaults until InitModel sets them together. One
 * keeps a craft button's item stack and count. The other keeps a recipe row's recipe, its
 * craftability flag and its item count.
 */
using Planet.Model.Craft;
using Planet.Model.Map.Item;

namespace Planet.Model.View.Game.Toolbox.CraftWindow
{
	internal class CraftButtonViewModel : ICraftButtonViewModel
	{
		public int Count { get; private set; }
		public ItemStack ItemStack { get; private set; }

		public void InitModel(ItemStack itemStack, int count)
		{
			Count = count;
			ItemStack = itemStack;
		}
	}

	internal class CraftRecipesListViewModel : ICraftRecipesListViewModel
	{
		public bool CanBeCrafted { get; private set; }
		public int Count { get; private set; }
		public IRecipe Recipe { get; private set; }

		public void InitModel(IRecipe recipe, bool canBeCrafted, int itemCount)
		{
			Count = itemCount;
			CanBeCrafted = canBeCrafted;
			Recipe = recipe;
		}
	}
}
