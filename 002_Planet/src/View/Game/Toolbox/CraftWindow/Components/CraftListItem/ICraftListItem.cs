/*
 * Contract for a craft recipe list item. It holds a tool button and write-only craftable and
 * selected flags, and measures text and result widths. It is initialized from a recipe and updated
 * from a recipes list view model.
 */
using Planet.Enums.View;
using Planet.Model.Craft;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.Tools.Pool;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Shared.ToolButton;
using Zenjector.Interface;

namespace Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem
{
   public interface ICraftListItem : IListItem
   {
      bool CanBeCrafted { set; }
      bool Selected { set; }
      IToolButton ToolButton { get; }

      /// <summary>
      /// Returns a float measure for the given text; CalculateResultWidth takes a label width.
      /// </summary>
      float CalculatePrintedSize(string text);
      float CalculateResultWidth(float labelWidth);

      void Initialize(IRecipe recipe, int size, int count, bool canBeCrafted, ITransform parent, string objectName, UIScrollView uiScrollView, FontType fontType);
      void SetToolButton(IToolButton toolButton);
      void Update(ICraftRecipesListViewModel model);
   }
}
