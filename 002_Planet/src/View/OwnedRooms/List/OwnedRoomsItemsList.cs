/*
 * Room list that shows a spinner while its items are loading and a caption once a model arrives.
 * PutAll hides the caption and starts the spinner. Refresh or SetModel shows the caption again and
 * stops it. SetModel writes the caption only for the sorted filters, adding an arrow for the
 * direction. Clicks on any item are turned into one Clicked event that carries the room's protocol
 * object and the chosen action.
 */
using System;
using Planet.Enums;
using Planet.Model.View.OwnedRooms;
using Planet.View.Factory;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using Planet.View.Shared.SpinnerView;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using protocol;

namespace Planet.View.OwnedRooms.List
{
    public class OwnedRoomsItemsList<T> :
        ItemsList<T, IOwnedRoomsItemsListViewModel>, IOwnedRoomsItemsList<T> where T : IOwnedRoomsListItem
    {
        #region Constructor

        public OwnedRoomsItemsList(TestableGameObject obj, IListItemFactory<T> listItemFactory,
            ITestableGameObjectEventService testableGameObjectEventService) : base(obj, listItemFactory,
            testableGameObjectEventService)
        {
            // The list starts with the spinner stopped.
            _spinner.Stop();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the PRoom of the Room held by the clicked item and the action it reported.
        /// </summary>
        public event Action<pRoom, OwnedRoomsAction> Clicked;

        #endregion

        #region ItemsList overrides

        public override void Refresh()
        {
            base.Refresh();

            StopSpinnerAndShowLabel();
        }

        public override void SetModel(IOwnedRoomsItemsListViewModel viewModel, bool resetPosition = true)
        {
            base.SetModel(viewModel, resetPosition);

            StopSpinnerAndShowLabel();

            // For Found, OwnMaps, Friends and Recent the caption keeps whatever text it already
            // had, for example text the partial view set just before. An unknown filter throws
            // after base.SetModel has already run.
            switch (viewModel.Filter)
            {
                case OwnedRoomsFilter.Found:
                case OwnedRoomsFilter.OwnMaps:
                case OwnedRoomsFilter.Friends:
                case OwnedRoomsFilter.Recent:
                    return;

                case OwnedRoomsFilter.ByLikes:
                    Label.text = LangResources.OwnedRooms.TopByLikes;
                    break;

                case OwnedRoomsFilter.ByOnline:
                    Label.text = LangResources.OwnedRooms.TopByOnline;
                    break;

                case OwnedRoomsFilter.Newest:
                    Label.text = LangResources.OwnedRooms.Newest;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Appends the sort direction: ByLikes with Reversed true gives the TopByLikes text
            // followed by " ↑", and false gives " ↓".
            Label.text += viewModel.Reversed ? " ↑" : " ↓";
        }

        public override void PutAll()
        {
            // The caption stays hidden and the spinner runs until the next Refresh or SetModel.
            Label.enabled = false;
            _spinner.Start();

            base.PutAll();
        }

        #endregion

        #region Virtual methods

        protected virtual void OnClicked(IOwnedRoomsListItem item, OwnedRoomsAction action)
        {
            // Every item must hold a Room value, since GetValue<Room> unwraps it to reach PRoom.
            Clicked?.Invoke(item.GetValue<Room>().PRoom, action);
        }

        protected override void SubscribeListItem(T listItem)
        {
            // Items report themselves with the action, so one handler serves every row.
            listItem.Clicked += OnClicked;
        }

        #endregion

        #region Private methods

        private void StopSpinnerAndShowLabel()
        {
            Label.enabled = true;
            _spinner.Stop();
        }

        #endregion

        #region Fields

        [Specify("Label")] private UILabel _label;

        [Specify("Spinner")] private ISpinner _spinner;

        #endregion

        #region IOwnedRoomsItemsList implementation

        public UILabel Label => _label;

        #endregion
    }
}
