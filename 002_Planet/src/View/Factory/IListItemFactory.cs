using Planet.Enums.View;
using Planet.View.Game.Shared.ListItem;
using Zenjector.Interface;

using System.Collections.Generic;

namespace Planet.View.Factory
{
    /// <summary>
    /// Provides pool API for different items lists of the game
    /// </summary>
    public interface IListItemFactory<T> : IReleasable, IEnumerable<T> where T : IListItem
    {
        /// <summary>
        /// Gets the count of existing objects in the pool.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets new item. Avoids the creation of a new one if possible
        /// </summary>
        /// <param name="parent">The parent transform. Should be an instance of "UIGrid" component</param>
        /// <param name="name">Item GameObject's name (the type will change after reuse, this is just an ID)</param>
        /// <param name="text">Array of texts for item caption</param>
        /// <param name="value">Any object, which will represent the value of the item</param>
        /// <param name="unity">Font type</param>
        /// <param name="uiScrollView">Back reference to UIScrollView NGUI object</param>
        /// <param name="itemsWidth">Width of "UIGrid" multiplied by "itemsPerRow" in GameMenu or the usual "ItemsList"</param>
        /// <param name="putToTop">Determines where to put item in itemList: at the top or at the end</param>
        T CreateListItem(ITransform parent, string name, string text, object value, FontType unity, UIScrollView uiScrollView, int itemsWidth, bool putToTop = false);

        /// <summary>
        /// Disables all active items and relinquishes them to the pool.
        /// </summary>
        void PutAll();

        /// <summary>
        /// Disables first add items and relinquishes them to the pool.
        /// </summary>
        /// <param name="count">The numbers of items that should be disabled.</param>
        void PutFirst(int count);

        /// <summary>
        /// Disables last add items and relinquishes them to the pool.
        /// </summary>
        /// <param name="count">The numbers of items that should be disabled.</param>
        void PutLast(int count);
    }
}
