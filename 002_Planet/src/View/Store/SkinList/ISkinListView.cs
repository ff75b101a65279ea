/*
 * Store view that lists skins and has a drop-down of product items. Drop-down entries are set as a
 * list, a chosen entry is raised through DropDownItemClicked, and Update refreshes coins, the skin
 * pack, the item views and the current skin id. The view also has a back button label,
 * registration mode and a more-coins button that can be disabled.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Store;
using Planet.View.Store.SkinList.SkinListDropDown.SkinListDropDownItem;
using Planet.View.Store.SkinList.SkinListItem;
using Planet.View.Shared.DropDown.DropDownItem;
using Zenjector.Interface;

namespace Planet.View.Store.SkinList
{
    public interface ISkinListView : IStoreViewBase
    {
		event Action<IProductStoreItem> DropDownItemClicked;
        event Action MoreCoinsButtonClicked;

		ITransform DropDownTransform { get; }

		ITransform ItemsTransform { get; }

        void DisableMoreCoinsButton();
        /// <summary>
        /// state defaults to true, so a call with no argument turns registration mode on.
        /// </summary>
        void EnableRegistrationMode(bool state = true);
        void SetBackButtonLabelText(string text, bool showLabel);
		void SetDropDownListItems(List<IDropDownItem<IProductStoreItem>> list);
        void SetSelectedItem(IProductStoreItem item);
		/// <summary>
		/// reset defaults to false, so callers must ask for a reset explicitly.
		/// </summary>
		void Update(long coins, IProductStoreItem skinPack, List<ISkinListItem> skinListItems, long currentSkinId, bool reset = false);
    }
}
