/*
 * Creates craft list entries under a parent transform and exposes them as a collection that can be
 * enumerated, indexed by int, counted and grouped by item category.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Craft;
using Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem;
using Zenjector.Interface;

namespace Planet.View.Factory.CraftListItemFactory
{
    public interface ICraftListItemFactory : IEnumerable<ICraftListItem>, IReleasable
    {
        Dictionary<ItemCategory, List<ICraftListItem>> ItemsByCategory { get; }

        ICraftListItem this[int key]{ get; }

        int Length { get; }

        void ClearItems();

        ICategoryCraftListItem CreateCategoryCraftListItem(ITransform parent, string name, IRecipe recipe, int size, UIScrollView uiScrollView);

        ICraftListItem CreateCraftListItem(ITransform parent, string name, int itemCount, IRecipe recipe, bool canBeCrafted, int size, UIScrollView uiScrollView);

        /// <summary>
        /// Sub-items take one more flag than items, marking the last entry of their group.
        /// </summary>
        ICraftListSubItem CreateCraftListSubItem(ITransform parent, string name, int itemCount, IRecipe recipe, bool canBeCrafted, int size, UIScrollView uiScrollView, bool isLastItem);

        /// <summary>
        /// A dummy needs only a parent, with no name, recipe or size.
        /// </summary>
        ICraftListItem CreateDummy(ITransform parent);
    }
}
