/*
 * Craft window that also sets a current recipe and exposes that recipe's transform.
 */
using Planet.Model.Craft;
using Zenjector.Interface;

namespace Planet.View.Game.Toolbox.CraftWindow
{
   public interface ITutorialCraftWindowView : ICraftWindowView
   {
      ITransform CurrentRecipeTransform { get; }
      void SetCurrentRecipe(IRecipe recipe);
   }
}
