using Planet.Model.Craft;

namespace Planet.Model.View.Game.Toolbox.CraftWindow
{
    public interface ICraftRecipesListViewModel
    {
        /// <summary>
        ///   Can be crafted
        /// </summary>
        bool CanBeCrafted { get; }
        /// <summary>
        ///   Count of items
        /// </summary>
        int Count { get; }
        IRecipe Recipe { get; }

        /// <summary>
        /// The craftability flag and the count are computed by the caller.
        /// </summary>
        void InitModel(IRecipe recipe, bool canBeCrafted, int itemCount);
    }
}
