/*
 * Drives the crafting window. It lays out five craft-group buttons, a craft button, a description
 * section and a scrollable recipe list, and turns clicks on them into the three public events.
 * Setup runs in two stages. The constructor wires the buttons and waits for the first
 * Background.onChange, which schedules InitializeView through the delayed-start launcher.
 * InitializeView sizes everything from the measured recipe names and then builds the list. List
 * items live in the factory, which is both enumerated in display order and indexed by position, so
 * InitializeRecipesList and ReinitializeRecipesList must walk the model the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Craft;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory.CraftListItemFactory;
using Planet.View.Game.HotbarView;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Game.Toolbox.CraftWindow.Components;
using Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using static Planet.Tools.Map.Vector2i;
using static Planet.Tools.NGUIExtensions.NGUIExtensions;

namespace Planet.View.Game.Toolbox.CraftWindow
{
    public class CraftWindowView : ToolboxWindowView, ICraftWindowView
    {
        #region Events

        /// <summary>
        /// Raised with the selected recipe after a craft click; the craft button then stays
        /// disabled until EnableCraftButton is called.
        /// </summary>
        public event Action<IRecipe> CraftButtonClicked;
        /// <summary>
        /// Raised only when a group other than the current one is picked.
        /// </summary>
        public event Action<CraftGroup> CraftTypeButtonClicked;

        /// <summary>
        /// Raised on each selection, and with null when the selection is cleared.
        /// </summary>
        public event Action<IRecipe> RecipeListItemClicked;

        #endregion

        #region Fields & Properties

        /// <summary>
        /// Each Specify path names a child under the window root; the craft button path is bound
        /// twice, as CraftButton for size, position and clicks and as UIButtonAdv for its selected
        /// colours.
        /// </summary>
        [Specify("BackgroundInner/CraftTypeButtons/Armor")]
        private UIButtonAdv _armorCraftButton;

        [Specify("BackgroundInner/CraftTypeButtons/Blocks")]
        private UIButtonAdv _blockCraftButton;

        [Specify("BackgroundInner/CraftButton", CreateIfMissing = true)]
        private CraftButton _craftButton;

        [Specify("BackgroundInner/CraftButton")]
        private UIButtonAdv _craftButtonAdv;

        [Specify("BackgroundInner/CraftDescriptionSection", CreateIfMissing = true)]
        private CraftDescriptionSection _craftDescriptionSection;

        [Specify("BackgroundInner/CraftRecipesList", CreateIfMissing = true)]
        private CraftRecipesList _craftRecipesList;

        [Specify("BackgroundInner/CraftTypeButtons/Food")]
        private UIButtonAdv _foodCraftButton;

        [Specify("BackgroundInner/CraftTypeButtons/Other")]
        private UIButtonAdv _otherCraftButton;

        [Specify("BackgroundInner/CraftTypeButtons/Weapon")]
        private UIButtonAdv _weaponCraftButton;
        /// <summary>
        /// Maps each craft group to its selector button and is used for click wiring, highlighting,
        /// lookup by group and, through its count, button spacing; Tool is served by the Weapon
        /// button.
        /// </summary>
        private readonly Dictionary<CraftGroup, UIButtonAdv> _buttons;

        /// <summary>
        /// Parent for every list item the factory creates, taken from the recipes list in the
        /// constructor.
        /// </summary>
        private readonly ITransform _craftRecipeListTable;
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        /// <summary>
        /// List width (X) and height (Z) computed by InitializeView; X is passed to every item
        /// created afterwards.
        /// </summary>
        private Vector2i _freeSpaceForList;
        /// <summary>
        /// Last model given to Initialize or SetRecipesList; InitializeView measures its names and
        /// rebuilds the list from it, so it must be set before layout runs.
        /// </summary>
        private IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> _model;
        /// <summary>
        /// Recipe shown in the description and sent on a craft click; null when nothing selectable
        /// was picked.
        /// </summary>
        private IRecipe _selectedRecipe;

        protected ICraftListItemFactory CraftListItemFactory { get; private set; }
        /// <summary>
        /// Every item built by the latest InitializeRecipesList, headers included, in creation
        /// order; cleared at each rebuild.
        /// </summary>
        protected readonly List<ICraftListItem> RecipesListItems = new List<ICraftListItem>();

        /// <summary>
        /// Wraps the craft button background object in a new transform on each read.
        /// </summary>
        public ITransform CraftButton => new UnityTransform(_craftButton.Background.transform.gameObject);

        public CraftGroup SelectedCraftGroup { get; private set; }

        #endregion

        #region Methods

        public CraftWindowView([Resource("Prefabs/View/Game/Toolbox/Craft/CraftWindow",
                                   ScenePath = "UIRoot/Game/Toolbox")]
                               TestableGameObject obj,
                               IUIRootInheritor uiRoot,
                               IHotbarView hotbarView,
                               IDelayedStartLauncher delayedStartLauncher,
                               ICraftListItemFactory craftListItemFactory,
                               ILocalizationService localizationService)
            : base(obj, uiRoot, hotbarView, localizationService)
        {
            CraftListItemFactory = craftListItemFactory;
            _delayedStartLauncher = delayedStartLauncher;
            // _craftRecipesList must already be assigned here, since its Items are read before
            // anything else is wired.
            _craftRecipeListTable = _craftRecipesList.Items;

            _buttons = new Dictionary<CraftGroup, UIButtonAdv>
                {
                    {CraftGroup.Armor, _armorCraftButton},
                    {CraftGroup.Block, _blockCraftButton},
                    {CraftGroup.Other, _otherCraftButton},
                    {CraftGroup.Tool, _weaponCraftButton},
                    {CraftGroup.Food, _foodCraftButton}
                };

            foreach (KeyValuePair<CraftGroup, UIButtonAdv> button in _buttons)
            {
                // The foreach variable is fresh on each iteration, so each lambda reports its own
                // button's group.
                button.Value.Clicked += () => CraftTypeButtonOnClick(button.Key);
                // Only the Block button starts highlighted, matching the group SetRecipesList
                // resets to.
                button.Value.SetSelectedState(button.Key == CraftGroup.Block);
            }
            _craftButton.Clicked += CraftButtonOnClicked;

            // Layout waits for the background's first change, since InitializeView reads the
            // window's measured size.
            Background.onChange += BackgroundOnChange;
        }

        public void EnableCraftButton()
        {
            // Re-arms the craft button that CraftButtonOnClicked disabled; until then further
            // craft clicks are not received.
            _craftButton.Collider.enabled = true;
            _craftButtonAdv.SetColorsSelectedState(false);
        }

        public ITransform GetCraftGroupButton(CraftGroup craftGroup)
        {
            // Throws KeyNotFoundException for a group with no entry in _buttons.
            return new UnityTransform(_buttons[craftGroup].transform.gameObject);
        }

        public void Initialize(IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> model,
                               IToolButton[] toolButtons)
        {
            _model = model;
            // The list is built here with whatever list width is current; InitializeView rebuilds
            // it once the width is computed.
            _craftButton.Initialize(toolButtons);
            InitializeRecipesList(_model);
        }

        public virtual void InitializeRecipesList(IDictionary<ItemCategory,
                                                      List<ICraftRecipesListViewModel>> craftRecipesListViewModels)
        {
            // Rebuilds the list from scratch in dictionary order. A category with more than one
            // recipe gets a header followed by one hidden sub-item per recipe, and a single-recipe
            // category gets one plain item. Each item is chained with SetAfter and named with a
            // four-digit running index, so index 7 gives a name starting 0007:.
            var index = 0;
            RecipesListItems.Clear();
            CraftListItemFactory.ClearItems();
            ICraftListItem lastItem = null;
            ICraftListItem lastCategoryItem = null;

            foreach (List<ICraftRecipesListViewModel> recipes in craftRecipesListViewModels.Values)
            {
                // Each list must hold at least one recipe, or this index throws. The header takes
                // its category from this first recipe.
                ICraftRecipesListViewModel recipe = recipes[0];
                if (recipes.Count > 1)
                {
                    // Example: one single recipe, then a category of three, gives item 0, header 1
                    // placed after item 0, and sub-items 2, 3 and 4.
                    lastItem = lastCategoryItem = CreateCategoryCraftRecipeItem(recipe, index++, lastCategoryItem ?? lastItem);
                    for (var i = 0; i < recipes.Count; i++)
                    {
                        ICraftRecipesListViewModel currentRecipe = recipes[i];
                        lastItem = CreateCraftRecipeSubItem(currentRecipe, index++, lastItem, i == recipes.Count - 1);
                        // Sub-items start hidden; ShowCategory reveals them when their header is
                        // clicked.
                        lastItem.Enabled = false;
                    }
                    // Hidden sub-items take no space, so the next entry is chained after the
                    // header rather than after the last sub-item.
                    lastItem = lastCategoryItem;
                }
                else
                {
                    lastCategoryItem = null;
                    lastItem = CreateCraftRecipeItem(recipe, index++, lastItem);
                }
            }

            // The factory enumerates in creation order, so this is the top entry.
            ICraftListItem firstCraftableItem = CraftListItemFactory.FirstOrDefault();

            // The top entry is auto-selected only if it is a visible plain recipe. A header or an
            // empty list instead clears the selection, description and craft button, and raises
            // RecipeListItemClicked with null.
            if (firstCraftableItem != null &&
                firstCraftableItem.Enabled &&
                !(firstCraftableItem is ICategoryCraftListItem))
            {
                RecipeListItemOnClicked(firstCraftableItem);
            }
            else
            {
                _selectedRecipe = null;
                _craftDescriptionSection.Text = string.Empty;
                _craftButton.Clear();
                ClearRecipeItems();
            }

            _craftRecipesList.ResetDraggablePanel();
        }

        public void SetRecipesList(IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> model)
        {
            _model = model;
            // Replacing the model always returns the view to the Block group, both in
            // SelectedCraftGroup and in the button highlight.
            SelectedCraftGroup = CraftGroup.Block;
            SetSelectedCraftTypeButton(CraftGroup.Block);
            InitializeRecipesList(model);
        }

        public void ShowArmorCraftButton(bool isShow)
        {
            _armorCraftButton.gameObject.SetActive(isShow);
        }

        public void ShowFoodCraftButton(bool isShow)
        {
            _foodCraftButton.gameObject.SetActive(isShow);
        }

        public void UpdateCraftButton(IList<ICraftButtonViewModel> craftButtonModel)
        {
            _craftButton.SetRecipe(craftButtonModel);
        }

        public void UpdateView(IList<ICraftButtonViewModel> craftButtonModel,
                               IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> craftRecipesListViewModel)
        {
            // Updates the existing items in place instead of rebuilding, so the model must have
            // the same shape as the one last passed to InitializeRecipesList.
            ReinitializeRecipesList(craftRecipesListViewModel);
            UpdateCraftButton(craftButtonModel);
        }

        public override IList<IReleasable> Release()
        {
            // Drops all subscribers, then hands the factory to the caller's releasables and
            // forgets it; the view must not build or update its list afterwards.
            CraftButtonClicked = null;
            CraftTypeButtonClicked = null;
            RecipeListItemClicked = null;
            IList<IReleasable> releasables = base.Release();
            releasables.Add(CraftListItemFactory);
            CraftListItemFactory = null;
            return releasables;
        }

        private void CraftButtonOnClicked()
        {
            // A craft click with no selected recipe does nothing and leaves the button enabled.
            if (_selectedRecipe == null)
            {
                return;
            }
            _craftButtonAdv.SetColorsSelectedState(true);
            // Disabling the collider blocks repeated crafts until EnableCraftButton is called.
            _craftButton.Collider.enabled = false;
            OnCraftButtonClicked(_selectedRecipe);
        }

        protected virtual void RecipeCategoryListItemOnClicked(IListItem obj)
        {
            // Only header items are wired to this handler, so the cast holds.
            var categoryItem = (ICategoryCraftListItem) obj;
            ShowCategory(categoryItem);
        }

        private void RecipeListItemOnClicked(IListItem listItem)
        {
            var craftListItem = (ICraftListItem) listItem;
            // Reads the item value as the concrete Recipe type.
            _selectedRecipe = craftListItem.GetValue<Recipe>();
            _craftDescriptionSection.Text = _selectedRecipe.Description;
            // Clears the highlight on every item, hidden ones included, so only the clicked one
            // stays selected.
            foreach (ICraftListItem item in CraftListItemFactory)
            {
                item.Selected = false;
            }
            craftListItem.Selected = true;
            OnRecipeListItemClicked(_selectedRecipe);
        }

        protected void ClearRecipeItems()
        {
            // Tells listeners that nothing is selected; _selectedRecipe itself is left unchanged.
            OnRecipeListItemClicked(null);
        }

        protected void ShowCategory(ICategoryCraftListItem categoryItem)
        {
            // Flips the header's CategoryOpen and the Enabled flag of each non-header item in that
            // category, then re-chains all enabled items in factory order so hidden ones leave no
            // gap. Because Enabled is flipped rather than set, sub-items stay in step with
            // CategoryOpen only if they all started in the same state.
            categoryItem.CategoryOpen = !categoryItem.CategoryOpen;
            foreach (ICraftListItem item in CraftListItemFactory.ItemsByCategory[categoryItem.GetValue<ItemCategory>()])
            {
                if (!(item is ICategoryCraftListItem))
                {
                    item.Enabled = !item.Enabled;
                }
            }
            IListItem lastItem = null;
            foreach (ICraftListItem item in CraftListItemFactory)
            {
                if (item.Enabled)
                {
                    item.SetAfter(lastItem);
                    lastItem = item;
                }
            }
        }

        protected override void UpdateLocalization()
        {
            Label.text = LangResources.Survival.Craft;
        }

        private void BackgroundOnChange()
        {
            // Assigning null removes every onChange handler, not just this one, so layout is
            // scheduled only on the first change.
            Background.onChange = null;
            _delayedStartLauncher.PerformAction(InitializeView, 10, true, false);
        }

        private void CraftTypeButtonOnClick(CraftGroup craftGroup)
        {
            // Clicking the active group is ignored, so no event is raised.
            if (SelectedCraftGroup == craftGroup)
            {
                return;
            }
            SelectedCraftGroup = craftGroup;
            SetSelectedCraftTypeButton(craftGroup);
            OnCraftTypeButtonClicked(craftGroup);
        }

        private ICraftListItem CreateCategoryCraftRecipeItem(ICraftRecipesListViewModel model,
                                                             int i,
                                                             ICraftListItem lastItem)
        {
            IRecipe craftRecipe = model.Recipe;
            // Header names hold only the index and the category; plain items and sub-items add the
            // result item name.
            ICraftListItem item = CraftListItemFactory.CreateCategoryCraftListItem(_craftRecipeListTable,
                                                                                   $"{i.ToString("0000")}:{craftRecipe.ItemCategory}",
                                                                                   craftRecipe,
                                                                                   _freeSpaceForList.X,
                                                                                   _craftRecipesList.UIScrollView);
            item.Clicked += RecipeCategoryListItemOnClicked;
            item.SetAfter(lastItem);
            RecipesListItems.Add(item);
            return item;
        }

        private ICraftListItem CreateCraftRecipeItem(ICraftRecipesListViewModel model, int i, ICraftListItem lastItem)
        {
            IRecipe craftRecipe = model.Recipe;
            ICraftListItem item = CraftListItemFactory.CreateCraftListItem(_craftRecipeListTable,
                                                                           $"{i:0000}:{craftRecipe.ItemCategory}:{craftRecipe.CraftingResult.ItemName}",
                                                                           model.Count,
                                                                           craftRecipe,
                                                                           model.CanBeCrafted,
                                                                           _freeSpaceForList.X,
                                                                           _craftRecipesList.UIScrollView);
            item.Clicked += RecipeListItemOnClicked;
            item.SetAfter(lastItem);
            RecipesListItems.Add(item);
            return item;
        }

        private ICraftListItem CreateCraftRecipeSubItem(ICraftRecipesListViewModel model,
                                                        int i,
                                                        ICraftListItem lastItem,
                                                        bool isLastItem)
        {
            IRecipe craftRecipe = model.Recipe;
            ICraftListSubItem item = CraftListItemFactory.CreateCraftListSubItem(_craftRecipeListTable,
                                                                                 $"{i:0000}:{craftRecipe.ItemCategory}:{craftRecipe.CraftingResult.ItemName}",
                                                                                 model.Count,
                                                                                 craftRecipe,
                                                                                 model.CanBeCrafted,
                                                                                 _freeSpaceForList.X,
                                                                                 _craftRecipesList.UIScrollView,
                                                                                 isLastItem);
            item.Clicked += RecipeListItemOnClicked;
            item.SetAfter(lastItem);
            RecipesListItems.Add(item);
            return item;
        }

        private void InitializeView()
        {
            // Lays out the window from its measured size. The list width must be computed before
            // InitializeRecipesList runs, because every item is created with _freeSpaceForList.X.
            Vector3 windowSize = BackgroundInner.GetVector2Scale();
            Vector3 buttonSize = _blockCraftButton.Background.GetVector2Scale();
            // The dummy item is only used to measure text; ClearItems below removes it before the
            // real list is built.
            ICraftListItem item = CraftListItemFactory.CreateDummy(_craftRecipeListTable);

            var maxPrintedNameWidth = 0f;
            foreach (List<ICraftRecipesListViewModel> recipes in _model.Values)
            {
                foreach (ICraftRecipesListViewModel recipe in recipes)
                {
                    string name = recipe.Recipe.CraftingResult.Item.Name;
                    float printedNameWidth = item.CalculatePrintedSize(name);
                    if (printedNameWidth > maxPrintedNameWidth)
                    {
                        maxPrintedNameWidth = printedNameWidth;
                    }
                }
            }
            // The list needs the width of the longest recipe name plus what an item adds around
            // it. It never gets less than half the width left after the group button, five small
            // margins and the scroll bar.
            var maxWidth = item.CalculateResultWidth(maxPrintedNameWidth);
            var minWidth = (windowSize.x - (buttonSize.x + 5 * Tools.Tools.SmallMargin + _craftRecipesList.ScrollBarScale.x)) * 0.5f;
            if (maxWidth < minWidth)
            {
                maxWidth = minWidth;
            }
            CraftListItemFactory.ClearItems();

            Vector3 topStrip = TopStrip.GetVector2Scale();
            Vector3 stripLocalPosition = TopStrip.cachedTransform.localPosition;
            var topLeftPosition = new Vector2(stripLocalPosition.x - topStrip.x*0.5f + Tools.Tools.SmallMargin,
                                              stripLocalPosition.y - topStrip.y*0.5f - Tools.Tools.SmallMargin);

            // Spreads the remaining height over the gaps between the buttons; five buttons leave
            // four gaps. If a gap would exceed 0.8 of a button height, the buttons are kept
            // together with BigMargin instead.
            float verticalSpace = (windowSize.y - topStrip.y - _buttons.Count*buttonSize.y - Tools.Tools.BigMargin)/
                                  (_buttons.Count - 1);
            if (verticalSpace > buttonSize.y*0.8f)
            {
                verticalSpace = Tools.Tools.BigMargin;
            }
            // The Block button sits in the top-right corner under the top strip, and the others
            // stack below it in the order Weapon, Other, Armor, Food.
            var blockButtonPosition = new Vector2(stripLocalPosition.x + topStrip.x*0.5f -Tools.Tools.SmallMargin- buttonSize.x*0.5f,
                                                  stripLocalPosition.y - topStrip.y*0.5f - Tools.Tools.SmallMargin -
                                                  buttonSize.y*0.5f);

            _blockCraftButton.SetLocalPosition(blockButtonPosition);
            var betweenButtonsOffset = new Vector2(0, -(buttonSize.y + verticalSpace));
            _weaponCraftButton.SetAfter(_blockCraftButton, betweenButtonsOffset);
            _otherCraftButton.SetAfter(_weaponCraftButton, betweenButtonsOffset);
            _armorCraftButton.SetAfter(_otherCraftButton, betweenButtonsOffset);
            _foodCraftButton.SetAfter(_armorCraftButton, betweenButtonsOffset);

            // The widest list that fits: the window width minus the craft button, a group button,
            // six small margins and the scroll bar. Its height is what is left under the top
            // strip.
            _freeSpaceForList = new Vector2i(MathU.FloorToInt(windowSize.x - (_craftButton.Scale.x + buttonSize.x + 6*Tools.Tools.SmallMargin + _craftRecipesList.ScrollBarScale.x)),
                                             MathU.FloorToInt(windowSize.y - topStrip.y - 2*Tools.Tools.SmallMargin));
            // If the names need less than that, the list shrinks to maxWidth and the craft button
            // widens by the difference.
            if (maxWidth < _freeSpaceForList.X)
            {
                _freeSpaceForList = new Vector2i((int) maxWidth, _freeSpaceForList.Z);
                _craftButton.Scale = new Vector2(windowSize.x - (maxWidth + buttonSize.x + 6*Tools.Tools.SmallMargin + _craftRecipesList.ScrollBarScale.x),
                                                 _craftButton.Scale.y);
            }
            else
            {
                _craftButton.Scale = _craftButton.Scale;
            }
            // Places the craft button in the top-left corner under the strip, then the description
            // section below it, at the same width and filling the remaining height.
            _craftButton.SetLocalPosition(new Vector2(topLeftPosition.x + _craftButton.Scale.x*0.5f,
                                                      topLeftPosition.y - _craftButton.Scale.y*0.5f));

            var descriptionSectionSize = new Vector3(_craftButton.Background.width,
                                                     windowSize.y - topStrip.y - _craftButton.Scale.y - 3*Tools.Tools.SmallMargin);
            _craftDescriptionSection.Initialize(descriptionSectionSize,
                                                new Vector2(_craftButton.BottomLeftCorner.x,
                                                            _craftButton.BottomLeftCorner.y - Tools.Tools.SmallMargin));

            // The list is rebuilt now that its width is known, and it is anchored at the craft
            // button's top-right corner.
            InitializeRecipesList(_model);
            _craftRecipesList.Initialize(_freeSpaceForList, (Vector3) _craftButton.TopRightCorner);
        }

        private void OnCraftTypeButtonClicked(CraftGroup obj)
        {
            Action<CraftGroup> handler = CraftTypeButtonClicked;
            if (handler != null)
            {
                handler.Invoke(obj);
            }
        }

        private void ReinitializeRecipesList(IDictionary<ItemCategory,
                                                 List<ICraftRecipesListViewModel>> craftRecipesListViewModels)
        {
            IListItem selectedListItem = null;
            var index = 0;
            foreach (List<ICraftRecipesListViewModel> recipes in craftRecipesListViewModels.Values)
            {
                foreach (ICraftRecipesListViewModel recipe in recipes)
                {
                    ICraftListItem listItem;
                    do
                    {
                        // Walks the factory by position, skipping headers, so the n-th model
                        // recipe updates the n-th non-header item; the model must match the list
                        // as it was built.
                        listItem = CraftListItemFactory[index++];
                    }
                    while (listItem is ICategoryCraftListItem);
                    listItem.Update(recipe);
                    // Reference comparison: the selection is restored only if the same recipe
                    // object is still in the model.
                    if (_selectedRecipe == recipe.Recipe)
                    {
                        selectedListItem = listItem;
                    }
                }
            }
            if (selectedListItem != null)
            {
                // Re-running the click handler refreshes the description and highlight and raises
                // RecipeListItemClicked again; if the recipe is gone, the old selection is left as
                // it was.
                RecipeListItemOnClicked(selectedListItem);
            }
        }

        private void SetSelectedCraftTypeButton(CraftGroup craftGroup)
        {
            foreach (KeyValuePair<CraftGroup, UIButtonAdv> button in _buttons)
            {
                // Highlights only the button of the given group and clears the rest.
                button.Value.SetSelectedState(button.Key == craftGroup);
            }
        }

        private void OnCraftButtonClicked(IRecipe recipe)
        {
            if (CraftButtonClicked != null)
            {
                CraftButtonClicked(recipe);
            }
        }

        private void OnRecipeListItemClicked(IRecipe obj)
        {
            Action<IRecipe> handler = RecipeListItemClicked;
            if (handler != null)
            {
                handler.Invoke(obj);
            }
        }

        #endregion
    }
}
