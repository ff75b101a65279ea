/*
 * Tutorial variant of the crafting window that guides the player toward one target recipe using
 * pooled outline views. SetCurrentRecipe picks the target by item id and records its craft group.
 * Group and recipe clicks then highlight the group button to switch to, or outline the current
 * recipe entry. RecipeListItemClicked reports whether the right recipe was chosen. Outlines go
 * back to the pool on Hide, on StopBlinkCraftGroup, or once the player follows them.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Craft;
using Planet.Model.View;
using Planet.View.Factory;
using Planet.View.Game.Toolbox.CraftWindow;
using Planet.View.Shared.Outline;
using Planet.View;
using Planet.Controller.Shared.AdsTools;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.CraftWindow
{
    public class TutorialCraftWindowController : CraftWindowController, ITutorialCraftWindowController
    {
        private readonly ICraftRecipesService _craftRecipesService;
        private readonly IDelayedStartLauncher _delayedStartLauncher;

        private readonly IPoolableFactory<IOutlineView> _outlineViewFactory;

        private readonly ITutorialCraftWindowView _view;
        /// <summary>
        /// Group of the target recipe, or None when there is no target.
        /// </summary>
        private CraftGroup _craftGroup;
        private IOutlineView _groupButtonOutline;

        private IRecipe _recipe;
        private IOutlineView _recipeOutline;

        /// <summary>
        /// Group the player has open; recipe clicks are checked only while it equals _craftGroup.
        /// </summary>
        private CraftGroup _selectedCraftGroup;

        public TutorialCraftWindowController(ITutorialCraftWindowView view, IViewStack viewStack,
            ICraftRecipesService craftRecipesService, IViewModelFactory viewModelFactory, IPlayerController playerController,
            IToolButtonFactory toolButtonFactory, IPoolableFactory<IOutlineView> outlineViewFactory,
            IAdsToolsController adsToolsController, IDelayedStartLauncher delayedStartLauncher)
            : base(view, viewStack, craftRecipesService, viewModelFactory, playerController, toolButtonFactory, adsToolsController)
        {
            _view = view;
            _craftRecipesService = craftRecipesService;
            _outlineViewFactory = outlineViewFactory;
            _delayedStartLauncher = delayedStartLauncher;
            _craftGroup = CraftGroup.None;
        }

        public ITransform CraftButton
        {
            get { return _view.CraftButton; }
        }

        public event Action<bool> RecipeListItemClicked;

        /// <summary>
        /// Both outlines return to the pool on hide, so a reopened window starts without
        /// highlights.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            if (_groupButtonOutline != null)
            {
                _outlineViewFactory.Put(_groupButtonOutline);
                _groupButtonOutline = null;
            }

            if (_recipeOutline != null)
            {
                _outlineViewFactory.Put(_recipeOutline);
                _recipeOutline = null;
            }
        }

        /// <summary>
        /// Reopens on the Block group through the overridden handler, so the tutorial highlight
        /// logic runs on every show.
        /// </summary>
        public override void ShowView(bool nonStackable)
        {
            base.ShowView(nonStackable);
            ViewOnCraftTypeButtonClicked(CraftGroup.Block);
        }

        public override IList<IReleasable> Release()
        {
            var releasables = base.Release();
            releasables.Add(_outlineViewFactory);
            return releasables;
        }

        public void SetCurrentRecipe(int itemid)
        {
            _recipe = _craftRecipesService.GetRecipeByItemId(itemid);
            _view.SetCurrentRecipe(_recipe);
            // An unknown item id leaves _recipe null and _craftGroup None. The click handlers then
            // skip all tutorial checks.
            _craftGroup = _recipe != null ? _recipe.CraftGroup : CraftGroup.None;
        }

        public void StopBlinkCraftGroup()
        {
            if (_groupButtonOutline != null)
            {
                _outlineViewFactory.Put(_groupButtonOutline);
                _groupButtonOutline = null;
            }

            if (_recipeOutline != null)
            {
                _outlineViewFactory.Put(_recipeOutline);
                _recipeOutline = null;
            }
        }

        protected override void ViewOnCraftTypeButtonClicked(CraftGroup craftGroup)
        {
            _selectedCraftGroup = craftGroup;

            base.ViewOnCraftTypeButtonClicked(craftGroup);

            // With no target, or a workbench requirement that doesn't match the open window, the
            // group highlight is removed and nothing else happens.
            if (_recipe == null || _recipe.RequiresWorkbench != WorkbenchIsOpen)
            {
                if (_groupButtonOutline != null)
                {
                    _outlineViewFactory.Put(_groupButtonOutline);
                    _groupButtonOutline = null;
                }

                return;
            }

            // Wrong group opened: the target group's button is highlighted, and any recipe outline
            // from before is dropped. Right group opened: the group highlight is removed.
            if (craftGroup != _craftGroup)
            {
                if (_groupButtonOutline == null && _craftGroup != CraftGroup.None)
                {
                    _groupButtonOutline = _outlineViewFactory.Create();
                    _groupButtonOutline.SetAnchor(_view.GetCraftGroupButton(_craftGroup));

                    // Reports false, a wrong choice, only when a new group highlight is created.
                    OnRecipeListItemClicked(false);
                }

                if (_recipeOutline != null)
                {
                    _outlineViewFactory.Put(_recipeOutline);
                    _recipeOutline = null;
                }
            }
            else if (_groupButtonOutline != null)
            {
                _outlineViewFactory.Put(_groupButtonOutline);
                _groupButtonOutline = null;
            }
        }

        /// <summary>
        /// The base stores the selection first. The tutorial checks run only when the target's
        /// group is open and the workbench state matches.
        /// </summary>
        protected override void ViewOnRecipeListItemClicked(IRecipe recipe)
        {
            base.ViewOnRecipeListItemClicked(recipe);
            if (_recipe == null || _selectedCraftGroup != _craftGroup ||
                _recipe.RequiresWorkbench != WorkbenchIsOpen)
                return;

            var testCorrectInfo = false;

            // Either branch reports true exactly once for the target recipe; the early return
            // avoids a second report at the end.
            if (recipe != null && recipe.RecipeId == _recipe.RecipeId)
            {
                if (_recipeOutline == null)
                {
                    OnRecipeListItemClicked(true);
                    return;
                }
                _outlineViewFactory.Put(_recipeOutline);
                _recipeOutline = null;
                testCorrectInfo = true;
            }
            else
            {
                // A wrong pick outlines the current recipe entry, reusing an existing outline if
                // there is one.
                if (_recipeOutline == null)
                    _recipeOutline = _outlineViewFactory.Create();

                // The anchor is set later through the delayed launcher, called with 50, instead of
                // immediately. The lambda reads _recipeOutline at the time it runs.
                _delayedStartLauncher.PerformAction(() => { _recipeOutline.SetAnchor(_view.CurrentRecipeTransform); },
                    50);
            }

            OnRecipeListItemClicked(testCorrectInfo);
        }

        /// <summary>
        /// Null-checked raise. The flag is true for the target recipe and false for a wrong group
        /// or recipe.
        /// </summary>
        private void OnRecipeListItemClicked(bool checkCorrectRecipe)
        {
            if (RecipeListItemClicked != null)
                RecipeListItemClicked(checkCorrectRecipe);
        }
    }
}
