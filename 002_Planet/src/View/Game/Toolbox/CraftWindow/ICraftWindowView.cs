/*
 * Contract for the crafting window. It raises events for craft button, craft group and recipe
 * clicks. It shows recipes grouped by item category as lists of view models, and updates craft
 * buttons from button view models.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Craft;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.View.Shared.ToolButton;
using Zenjector.Interface;

namespace Planet.View.Game.Toolbox.CraftWindow
{
   public interface ICraftWindowView : IToolboxViewBase
   {
      event Action<IRecipe> CraftButtonClicked;
      event Action<CraftGroup> CraftTypeButtonClicked;
      event Action<IRecipe> RecipeListItemClicked;

      ITransform CraftButton { get; }
      CraftGroup SelectedCraftGroup { get; }
      void EnableCraftButton();
      ITransform GetCraftGroupButton(CraftGroup craftGroup);
      /// <summary>
      /// Sets up with the per-category recipe model and the tool buttons; InitializeRecipesList and
      /// SetRecipesList take the same dictionary shape.
      /// </summary>
      void Initialize(IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> model, IToolButton[] toolButtons);
      void InitializeRecipesList(IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> craftRecipesListViewModels);
      void SetRecipesList(IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> model);
      void ShowArmorCraftButton(Boolean isShow);
      void ShowFoodCraftButton(Boolean isShow);
      void UpdateCraftButton(IList<ICraftButtonViewModel> craftButtonModel);
      /// <summary>
      /// Passes the craft button models and the recipe list models in one call.
      /// </summary>
      void UpdateView(IList<ICraftButtonViewModel> craftButtonModel, IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> craftRecipesListViewModel);
   }
}
