/*
 * Craft list item whose Initialize adds an isLastItem flag and takes width where the base overload
 * takes size. It otherwise takes the same recipe, count, craftable, parent, name, scroll view and
 * font arguments.
 */
using Planet.Enums.View;
using Planet.Model.Craft;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.Tools.Pool;
using Planet.View.Game.Shared.ListItem;
using Zenjector.Interface;

namespace Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem
{
   public interface ICraftListSubItem : ICraftListItem
   {
      void Initialize(IRecipe recipe, int width, int count, bool canBeCrafted, ITransform parent, string name, UIScrollView uiScrollView, bool isLastItem, FontType fontType);
   }
}
