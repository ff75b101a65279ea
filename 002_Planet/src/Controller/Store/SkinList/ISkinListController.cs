/*
 * Declares a skin list view with an availability flag and a Closed event carrying a bool and a
 * product.
 */
using System;
using Planet.Model.Store;

namespace Planet.Controller.Store.SkinList
{
    public interface ISkinListController : IInteractableViewController
    {
        event Action<bool, IProductStoreItem> Closed;

        bool IsAvailable { get; }

        /// <summary>
        /// showMoreCoinsButton defaults to true here but has no default in ShowSkinPack.
        /// </summary>
        void Show(bool showMoreCoinsButton = true);

        void ShowAndBuyItem(IProductStoreItem productStoreItem);

        void ShowSkinPack(IProductStoreItem skinPack, bool showMoreCoinsButton);
    }
}
