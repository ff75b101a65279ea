/*
 * Extends the craft window to track one current recipe and expose the transform of the list entry
 * that leads to it. SetCurrentRecipe only stores the recipe. Each later rebuild opens that
 * recipe's category if it is grouped and points CurrentRecipeTransform at the recipe's item.
 * Header clicks in that category then move the transform between the header and the item.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Craft;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.Tools.Map;
using Planet.Service.Localization;
using Planet.View.Factory.CraftListItemFactory;
using Planet.View.Game.HotbarView;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.CraftWindow
{
    public class TutorialCraftWindowView : CraftWindowView, ITutorialCraftWindowView
    {
        #region Fields & Properties

        /// <summary>
        /// Recipe being tracked; while it is null, none of the extra behaviour runs.
        /// </summary>
        private IRecipe _currentRecipe;
        public ITransform CurrentRecipeTransform { get; private set; }

        #endregion

        #region Methods

        public TutorialCraftWindowView([Resource("Prefabs/View/Game/Toolbox/Craft/CraftWindow",
                                            ScenePath = "UIRoot/Game/Toolbox")]
                                        TestableGameObject obj,
                                        IUIRootInheritor uiRoot,
                                        IHotbarView hotbarView,
                                        IDelayedStartLauncher delayedStartLauncher,
                                        ICraftListItemFactory craftListItemFactory,
                                        ILocalizationService localizationService)
            : base(obj, uiRoot, hotbarView, delayedStartLauncher, craftListItemFactory, localizationService)
        { }

        public override void InitializeRecipesList(IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> craftRecipesListViewModels)
        {
            base.InitializeRecipesList(craftRecipesListViewModels);
            if (_currentRecipe!=null)
            {
                // A grouped category holds its header plus its sub-items, so a count above one
                // means a header sits at index 0 and can be opened.
                if (CraftListItemFactory.ItemsByCategory.ContainsKey(_currentRecipe.ItemCategory)
                    && CraftListItemFactory.ItemsByCategory[_currentRecipe.ItemCategory].Count > 1)
                {
                    ShowCategory((ICategoryCraftListItem)CraftListItemFactory.ItemsByCategory[_currentRecipe.ItemCategory][0]);
                }
                SetCurrentRecipeTransform();
            }
        }

        public void SetCurrentRecipe(IRecipe recipe)
        {
            _currentRecipe = recipe;
        }

        protected override void RecipeCategoryListItemOnClicked(IListItem obj)
        {
            base.RecipeCategoryListItemOnClicked(obj);
            if (_currentRecipe == null)
            {
                return;
            }
            var item = (ICategoryCraftListItem) obj;
            // Header clicks for other categories leave the transform where it is.
            if (_currentRecipe.ItemCategory!=item.GetValue<ItemCategory>())
            {
                return;
            }
            // A closed category hides its sub-items, so the transform points at the header; an
            // open one points at the recipe's item. Listeners are then told that nothing is
            // selected.
            if (item.CategoryOpen==false)
            {
                CurrentRecipeTransform = item.Obj.Transform;
            }
            else
            {
                SetCurrentRecipeTransform();
            }
            ClearRecipeItems();
        }

        private void SetCurrentRecipeTransform()
        {
            // Takes the first non-header item whose recipe id matches; if none matches, the
            // transform keeps its previous value.
            foreach (ICraftListItem item in RecipesListItems)
            {
                if (item is ICategoryCraftListItem)
                {
                    continue;
                }
                if (item.GetValue<Recipe>().RecipeId == _currentRecipe.RecipeId)
                {
                    CurrentRecipeTransform = item.Obj.Transform;
                    return;
                }
            }
        }

        #endregion
    }
}
