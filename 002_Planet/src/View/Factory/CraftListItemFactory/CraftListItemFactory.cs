/*
 * Builds the craft window's rows from three object pools (category headers, recipe rows and
 * sub-rows) and files each row it hands out under its recipe's item category. The dictionary then
 * serves as one flat list: the indexer, Length and enumeration all walk it category by category.
 * ClearItems returns the pooled rows and empties the dictionary so the list can be rebuilt.
 * Release drops the dictionary and the pools, after which the factory can no longer be used.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.Craft;
using Planet.Service.Localization;
using Planet.Tools.Extensions;
using Planet.Tools.Pool;
using Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem;
using Planet.View.Shared.ToolButton;
using Zenject;
using Zenjector.Interface;

namespace Planet.View.Factory.CraftListItemFactory {
    internal class CraftListItemFactory : ICraftListItemFactory {
        private readonly ILocalizationService _localizationService;
        private readonly IToolButtonFactory _toolButtonFactory;
        private GameObjectPool<ICategoryCraftListItem> _categoryListItemPool;
        private GameObjectPool<ICraftListItem> _listItemPool;
        private GameObjectPool<ICraftListSubItem> _listSubItemPool;

        public CraftListItemFactory(
            DiContainer kernel, IToolButtonFactory toolButtonFactory, ILocalizationService localizationService) {
            _toolButtonFactory = toolButtonFactory;
            _localizationService = localizationService;

            // Each pool is handed the container it builds its objects from.
            _listItemPool = new GameObjectPool<ICraftListItem>(kernel, 0, 20);
            _categoryListItemPool = new GameObjectPool<ICategoryCraftListItem>(kernel, 0, 20);
            _listSubItemPool = new GameObjectPool<ICraftListSubItem>(kernel, 0, 150);
            ItemsByCategory = new Dictionary<ItemCategory, List<ICraftListItem>>(20);
        }

        public Dictionary<ItemCategory, List<ICraftListItem>> ItemsByCategory { get; private set; }

        /// <summary>
        /// Counts items across all categories: two categories holding five rows each give 10.
        /// </summary>
        public int Length {
            get { return ItemsByCategory.Sum(r => r.Value.Count); }
        }

        public ICraftListItem this[int key] {
            // Flattens the categories in the dictionary's enumeration order, then the rows in
            // insertion order, walking up to key each time. An index outside 0..Length-1 throws
            // ArgumentOutOfRangeException.
            get { return ItemsByCategory.SelectMany(r => r.Value).ElementAt(key); }
        }

        public void ClearItems() {
            // Rows go back to their pools before the map is cleared. Later they are handed out
            // again with the tool button they were given when first built (see AddNewItem).
            _listItemPool.PutAll();
            _categoryListItemPool.PutAll();
            _listSubItemPool.PutAll();
            ItemsByCategory.Clear();
        }

        public ICategoryCraftListItem CreateCategoryCraftListItem(
            ITransform parent, string name, IRecipe recipe, int size, UIScrollView uiScrollView) {
            bool newlyCreated;
            var item = _categoryListItemPool.Get(out newlyCreated);
            // Category headers are filed alongside the rows, so they count toward Length and
            // appear in enumeration.
            AddNewItem(recipe.ItemCategory, item, newlyCreated);

            // Initialization runs after AddNewItem, so the row is already positioned and has its
            // tool button.
            item.Initialize(recipe, size, parent, name, uiScrollView, _localizationService.LabelFontType);

            return item;
        }

        public ICraftListItem CreateCraftListItem(ITransform parent,
                                                  string name,
                                                  int itemCount,
                                                  IRecipe recipe,
                                                  bool canBeCrafted,
                                                  int size,
                                                  UIScrollView uiScrollView) {
            bool newlyCreated;
            var item = _listItemPool.Get(out newlyCreated);
            AddNewItem(recipe.ItemCategory, item, newlyCreated);

            item.Initialize(
                recipe,
                size,
                itemCount,
                canBeCrafted,
                parent,
                name,
                uiScrollView,
                _localizationService.LabelFontType);

            return item;
        }

        public ICraftListSubItem CreateCraftListSubItem(ITransform parent,
                                                        string name,
                                                        int itemCount,
                                                        IRecipe recipe,
                                                        bool canBeCrafted,
                                                        int size,
                                                        UIScrollView uiScrollView,
                                                        bool isLastItem) {
            bool newlyCreated;
            var item = _listSubItemPool.Get(out newlyCreated);
            // Sub-rows go into the same category list as their parent rows, in call order.
            AddNewItem(recipe.ItemCategory, item, newlyCreated);

            item.Initialize(
                recipe,
                size,
                itemCount,
                canBeCrafted,
                parent,
                name,
                uiScrollView,
                isLastItem,
                _localizationService.LabelFontType);

            return item;
        }

        public ICraftListItem CreateDummy(ITransform parent) {
            bool newlyCreated;
            var item = _listItemPool.Get(out newlyCreated);
            // A dummy is a plain row filed under StubBlocks and is not initialized.
            AddNewItem(ItemCategory.StubBlocks, item, newlyCreated);

            return item;
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public IEnumerator<ICraftListItem> GetEnumerator() {
            return ItemsByCategory.SelectMany(r => r.Value).GetEnumerator();
        }

        public IList<IReleasable> Release() {
            // Rows are not put back into the pools here. Any later call that touches the
            // dictionary or a pool throws NullReferenceException.
            ItemsByCategory = null;
            _listItemPool = null;
            _listSubItemPool = null;
            _categoryListItemPool = null;
            return null;
        }

        private void AddNewItem(ItemCategory itemCategory, ICraftListItem item, bool newlyCreated) {
            if (newlyCreated) {
                // Only a freshly built row gets a tool button. A row taken back from a pool keeps
                // the button it already has.
                var toolButton = _toolButtonFactory.CreateToolButton<IToolButton>(item.Obj.Transform, "ToolButton");
                item.SetToolButton(toolButton);
            }

            // Every row handed out, whether pooled or new, is reset to local position (0, -1, 0).
            item.SetLocalPosition(new UnityEngine.Vector3(0, -1, 0));

            // The first row of a category creates its list, and later rows are appended in call
            // order.
            if (ItemsByCategory.ContainsKey(itemCategory)) {
                ItemsByCategory[itemCategory].Add(item);
            } else {
                ItemsByCategory.Add(itemCategory, new List<ICraftListItem> {
                    item
                });
            }
        }
    }
}
