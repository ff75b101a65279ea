/*
 * Base for the room list tabs, wrapping one room list bound from the List child. SetContents
 * writes the caption from GetLabelText and then passes the model to the list. Show puts the list
 * into its loading state before the view appears.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.View.OwnedRooms;
using Planet.Service.Localization;
using Planet.View.OwnedRooms.List;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.OwnedRooms.Partial
{
    internal abstract class OwnedRoomsPartialView : View, IOwnedRoomsPartialView
    {
        #region Constructor

        protected OwnedRoomsPartialView(TestableGameObject obj, ILocalizationService localizationService) : base(
            obj, localizationService)
        {
        }

        #endregion

        #region IOwnedRoomsPartialView implementation

        public IOwnedRoomsItemsList<IOwnedRoomsExtendedListItem> List => _list;

        public void SetContents(IOwnedRoomsItemsListViewModel model)
        {
            // The caption is set before SetModel, because for sorted filters the list's SetModel
            // replaces it.
            _list.Label.text = GetLabelText(model);
            _list.SetModel(model);
        }

        #endregion

        #region View overrides

        public override void Show()
        {
            // PutAll starts the list's spinner, which runs until SetContents supplies a model.
            _list.PutAll();
            base.Show();
        }

        #endregion

        #region Virtual methods

        protected virtual string GetLabelText(IOwnedRoomsItemsListViewModel model)
        {
            // An empty item list shows the "empty here" text; otherwise the caption is blank.
            return model.Items.Count == 0 ? LangResources.Common.EmptyHere : string.Empty;
        }

        #endregion

        #region Fields

        [Specify("List")] private IOwnedRoomsItemsList<IOwnedRoomsExtendedListItem> _list;

        #endregion
    }
}
