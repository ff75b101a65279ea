/*
 * Craft list item for a recipe category with an open flag, and an Initialize overload without the
 * count or craftable arguments.
 */
using Planet.Tools.Pool;
using Planet.Enums.View;
using Planet.View.Game.Shared.ListItem;
using Zenjector.Interface;
using Planet.Model.Craft;

namespace Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem
{
   public interface ICategoryCraftListItem : ICraftListItem
   {
      bool CategoryOpen { get; set; }
      void Initialize(IRecipe recipe, int size, ITransform parent, string objectName, UIScrollView uiScrollView, FontType fontType);
   }
}
