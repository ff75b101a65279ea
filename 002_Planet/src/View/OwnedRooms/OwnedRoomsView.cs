/*
 * Runs the owned-rooms window. It binds prefab child widgets by path, groups six tab buttons by
 * window state and three sorted room lists by filter, and turns clicks from tabs, lists and
 * partial views into the ItemClicked, ListLabelClicked and StateSet events. Callers switch tabs
 * with SetState, which clears the three lists, sets the refresh button, closes every partial view
 * and shows the list container only for Creative and Survival. After that, callers open the wanted
 * partial with a Show method and fill it through SetListsContent. RefreshLists and the refresh
 * button both use CurrentState to decide what to reload.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.View.OwnedRooms;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using Planet.View.OwnedRooms.List;
using Planet.View.OwnedRooms.Partial;
using Planet.View.UIRootInheritor;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Constants = Planet.Enums.Constants;
using Zenjector.Module;

namespace Planet.View.OwnedRooms
{
    public class OwnedRoomsView : OffsettableView, IOwnedRoomsView
    {
        #region Fields

        /// <summary>
        /// Each Specify attribute names a child path under the prefab root. The constructor body
        /// already uses these fields, so they need to be filled in before it runs.
        /// </summary>
        [Specify("Background/TopStrip/BackButton")]
        private UIButtonAdv _backButton;

        [Specify("Background")]
        private UISprite _background;

        [Specify("Background/Tabs/CreativeButton")]
        private UIButtonAdv _creativeButton;

        [Specify("Background/Tabs/FindButton")]
        private UIButtonAdv _findButton;

        [Specify("Background/InnerBackground/Lists/FirstList")]
        private IOwnedRoomsItemsList<IOwnedRoomsListItem> _firstRoomsList;

        [Specify("Background/Tabs/FriendsRoomsButton")]
        private UIButtonAdv _friendsRoomsButton;

        [Specify("Background/InnerBackground/FriendsRoomsPartial")]
        private IFriendsRoomsPartialView _friendsRoomsPartialView;

        [Specify("Background/InnerBackground")]
        private UISprite _innerBackground;

        [Specify("Background/TopStrip/Label")]
        private UILabel _label;

        [Specify("Background/InnerBackground/Lists")]
        private GameObject _listsParent;

        [Specify("Background/Tabs/OwnMapsButton")]
        private UIButtonAdv _ownMapsButton;

        [Specify("Background/Tabs/RecentRoomsButton")]
        private UIButtonAdv _recentRoomsButton;

        [Specify("Background/InnerBackground/RecentRoomsPartial")]
        private IRecentRoomsPartialView _recentRoomsPartialView;

        [Specify("Background/TopStrip/RefreshButton")]
        private UIButtonAdv _refreshButton;

        [Specify("Background/InnerBackground/Lists/SecondList")]
        private IOwnedRoomsItemsList<IOwnedRoomsListItem> _secondRoomsList;

        [Specify("Background/Tabs/SurvivalButton")]
        private UIButtonAdv _survivalButton;

        [Specify("Background/InnerBackground/Lists/ThirdList")]
        private IOwnedRoomsItemsList<IOwnedRoomsListItem> _thirdRoomsList;

        /// <summary>
        /// This has no path. It is anchored to the UI root in the constructor and is the only
        /// anchor GetOriginalAnchors returns.
        /// </summary>
        [Specify]
        private UISprite _widget;

        /// <summary>
        /// Only ByLikes, ByOnline and Newest are keys. SetListsContent sends OwnMaps, Found,
        /// Friends and Recent to partial views before it indexes this dictionary.
        /// </summary>
        private readonly Dictionary<OwnedRoomsFilter, IOwnedRoomsItemsList<IOwnedRoomsListItem>> _lists;

        /// <summary>
        /// There are six tabs. Create has no tab of its own; SetTabSelectedState highlights OwnMaps
        /// for it.
        /// </summary>
        private readonly Dictionary<OwnedRoomWindowState, UIButtonAdv> _tabs;

        #endregion

        #region Properties

        [field: Specify("Background/InnerBackground/CreatePartial")]
        public ICreateOwnedRoomPartialView CreateOwnedRoomPartialView { get; }

        /// <summary>
        /// Written only by SetState. It holds the enum default until the first SetState call.
        /// </summary>
        public OwnedRoomWindowState CurrentState { get; private set; }

        [field: Specify("Background/InnerBackground/FindRoomsPartial")]
        public IFindRoomsPartialView FindRoomsPartialView { get; }

        [field: Specify("Background/InnerBackground/OwnMapsPartial")]
        public IOwnMapsPartialView OwnMapsPartialView { get; }

        #endregion

        #region Events

        /// <summary>
        /// The filter names the list the click came from. Partial-view lists always report a fixed
        /// filter: OwnMaps, Found, Friends or Recent.
        /// </summary>
        public event Action<pRoom, OwnedRoomsAction, OwnedRoomsFilter> ItemClicked;
        /// <summary>
        /// The filter comes from the clicked list's current model, not from its key in _lists.
        /// </summary>
        public event Action<OwnedRoomsFilter> ListLabelClicked;

        /// <summary>
        /// Raised only after a tab or refresh click, once SetState has been applied. Calling
        /// SetState directly does not raise it.
        /// </summary>
        public event Action<OwnedRoomWindowState> StateSet;

        #endregion

        #region Constructors

        public OwnedRoomsView([Resource("Prefabs/View/OwnedRooms/OwnedRooms",
                 ScenePath = "UIRoot/MainMenu")]
            TestableGameObject obj, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService) :
            base(obj, localizationService)
        {
            // Anchors the root widget to the UI root transform, so the window follows the root's
            // layout.
            _widget.SetAnchor(uiRootInheritor.Transform);

            _tabs = new Dictionary<OwnedRoomWindowState, UIButtonAdv>
            {
                {OwnedRoomWindowState.OwnMaps, _ownMapsButton},
                {OwnedRoomWindowState.Creative, _creativeButton},
                {OwnedRoomWindowState.Survival, _survivalButton},
                {OwnedRoomWindowState.FriendsRooms, _friendsRoomsButton},
                {OwnedRoomWindowState.Find, _findButton},
                {OwnedRoomWindowState.RecentRooms, _recentRoomsButton}
            };

            _lists = new Dictionary<OwnedRoomsFilter, IOwnedRoomsItemsList<IOwnedRoomsListItem>>
            {
                {OwnedRoomsFilter.ByLikes, _firstRoomsList},
                {OwnedRoomsFilter.ByOnline, _secondRoomsList},
                {OwnedRoomsFilter.Newest, _thirdRoomsList}
            };

            // Each handler captures this iteration's list and filter, so a click always reports
            // the filter of the list it came from.
            foreach (var list in _lists)
            {
                var ownedRoomsItemsList = list.Value;
                var filter = list.Key;
                ownedRoomsItemsList.Clicked +=
                    (room, action) => { ListOnClicked(room, action, filter); };

                // The model is read when the label is clicked, so a later SetListsContent changes
                // the filter reported here.
                ownedRoomsItemsList.Label.GetUIEventListener().onClick += go =>
                {
                    LabelOnClicked(ownedRoomsItemsList);
                };
            }

            // A tab click goes through OnStateSet: the state is applied first and StateSet is
            // raised after.
            foreach (var button in _tabs)
            {
                var keyValuePair = button;
                button.Value.Clicked += () => { OnStateSet(keyValuePair.Key); };
            }

            // These four partial lists have no entry in _lists. Their filter is therefore supplied
            // here, one per partial.
            OwnMapsPartialView.List.Clicked +=
                (pRoom, ownedRoomsAction) =>
                {
                    ListOnClicked(pRoom, ownedRoomsAction, OwnedRoomsFilter.OwnMaps);
                };

            FindRoomsPartialView.List.Clicked +=
                (pRoom, ownedRoomsAction) => { ListOnClicked(pRoom, ownedRoomsAction, OwnedRoomsFilter.Found); };

            _friendsRoomsPartialView.List.Clicked +=
                (pRoom, ownedRoomsAction) =>
                {
                    ListOnClicked(pRoom, ownedRoomsAction, OwnedRoomsFilter.Friends);
                };

            _recentRoomsPartialView.List.Clicked +=
                (pRoom, ownedRoomsAction) =>
                {
                    ListOnClicked(pRoom, ownedRoomsAction, OwnedRoomsFilter.Recent);
                };

            // OnEscapePressed comes from the base view, so the back button behaves like an escape
            // press.
            _backButton.Clicked += OnEscapePressed;
            _refreshButton.Clicked += RefreshButtonOnClicked;

            // A click on either background layer closes any open drop-downs in the create partial.
            UIEventListener.Get(_background.gameObject).onClick += go =>
            {
                BackgroundOnClick();
            };
            UIEventListener.Get(_innerBackground.gameObject).onClick += go =>
            {
                BackgroundOnClick();
            };

            // Runs last, after every bound widget has been wired.
            ChangeInterfaceDesign();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Creative and Survival reload all three sorted lists; each other tab reloads its
        /// partial's list. Create and any unlisted state throw ArgumentOutOfRangeException, so this
        /// must not be called while CurrentState is Create.
        /// </summary>
        public void RefreshLists()
        {
            switch (CurrentState)
            {
                case OwnedRoomWindowState.Creative:
                case OwnedRoomWindowState.Survival:
                    foreach (var list in _lists)
                    {
                        list.Value.Refresh();
                    }

                    break;
                case OwnedRoomWindowState.OwnMaps:
                    OwnMapsPartialView.List.Refresh();

                    break;
                case OwnedRoomWindowState.Find:
                    FindRoomsPartialView.List.Refresh();

                    break;
                case OwnedRoomWindowState.FriendsRooms:
                    _friendsRoomsPartialView.List.Refresh();

                    break;
                case OwnedRoomWindowState.RecentRooms:
                    _recentRoomsPartialView.List.Refresh();

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Partial filters go to their view. For example, Found goes to FindRoomsPartialView, while
        /// ByOnline is looked up in _lists and reaches the second list. A filter that is neither a
        /// partial nor a key makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public void SetListsContent(IOwnedRoomsItemsListViewModel roomItemsModel, OwnedRoomsFilter filter)
        {
            switch (filter)
            {
                case OwnedRoomsFilter.OwnMaps:

                    OwnMapsPartialView.SetContents(roomItemsModel);

                    break;
                case OwnedRoomsFilter.Found:

                    FindRoomsPartialView.SetContents(roomItemsModel);

                    break;
                case OwnedRoomsFilter.Friends:

                    _friendsRoomsPartialView.SetContents(roomItemsModel);

                    break;
                case OwnedRoomsFilter.Recent:

                    _recentRoomsPartialView.SetContents(roomItemsModel);

                    break;
                default:
                    var list = _lists[filter];
                    list.SetModel(roomItemsModel, true);

                    break;
            }
        }

        /// <summary>
        /// The order is: clear the lists, store the state, highlight the tab, set refresh, close
        /// all partials, toggle the list container. The selected partial is closed too, so the
        /// caller must show it afterwards.
        /// </summary>
        public void SetState(OwnedRoomWindowState state)
        {
            ClearLists();

            CurrentState = state;

            SetTabSelectedState(state);

            switch (state)
            {
                // These states have the refresh button turned off. The button is live only in the
                // four states below.
                case OwnedRoomWindowState.Create:
                case OwnedRoomWindowState.Find:
                case OwnedRoomWindowState.RecentRooms:
                    _refreshButton.Enabled = false;

                    break;
                case OwnedRoomWindowState.Creative:
                case OwnedRoomWindowState.Survival:
                case OwnedRoomWindowState.OwnMaps:
                case OwnedRoomWindowState.FriendsRooms:
                    _refreshButton.Enabled = true;

                    break;
                default:
                    // Unknown states are logged, not thrown. The rest of the method still runs,
                    // and the refresh button keeps its previous setting.
                    SLogger.LogException(new ArgumentOutOfRangeException(nameof(state), state, null), false);
                    break;
            }

            CreateOwnedRoomPartialView.Close();
            OwnMapsPartialView.Close();
            FindRoomsPartialView.Close();
            _friendsRoomsPartialView.Close();
            _recentRoomsPartialView.Close();

            // This matches RefreshLists: the three sorted lists are visible only in the two states
            // that refresh them.
            _listsParent.SetActive(state == OwnedRoomWindowState.Creative || state == OwnedRoomWindowState.Survival);
        }

        /// <summary>
        /// SetState must come first, because it closes every partial; showing first would be undone
        /// at once. The tab highlight falls on OwnMaps.
        /// </summary>
        public void ShowCreateRoomWindow(pRoom room, bool edit)
        {
            SetState(OwnedRoomWindowState.Create);
            CreateOwnedRoomPartialView.Show(room, edit);
        }

        /// <summary>
        /// These Show methods only open a partial; they leave CurrentState, tabs and the refresh
        /// button unchanged.
        /// </summary>
        public void ShowFindRoomsPartial()
        {
            FindRoomsPartialView.Show();
        }

        public void ShowFriendsRoomsPartial()
        {
            _friendsRoomsPartialView.Show();
        }

        public void ShowOwnMapsPartial()
        {
            OwnMapsPartialView.Show();
        }

        public void ShowRecentRoomsPartial()
        {
            _recentRoomsPartialView.Show();
        }

        #endregion

        #region NonPublic methods

        /// <summary>
        /// Re-applies the current state through OnStateSet. The lists are cleared and partials
        /// closed, then StateSet fires with the same state so listeners can reload. Afterwards an
        /// analytics event is logged with the state name, for example "Creative".
        /// </summary>
        private void RefreshButtonOnClicked()
        {
            OnStateSet(CurrentState);

            AnalyticsWrapper.LogEventWithParameters("Owned Room Refresh", new Dictionary<string, string>
            {
                {"State", CurrentState.ToString()}
            });
        }

        /// <summary>
        /// Returns the single root widget for every offset direction.
        /// </summary>
        protected override List<OriginalAnchor> GetOriginalAnchors(Ads.OffsetDirection offsetDirection)
        {
            return new List<OriginalAnchor> {new OriginalAnchor(_widget, true)};
        }

        /// <summary>
        /// Only the title, the Creative, Survival and own-maps tab labels, and the refresh label
        /// are set here.
        /// </summary>
        protected override void UpdateLocalization()
        {
            _label.text = LangResources.OwnedRooms.Name;
            _creativeButton.Label.text = LangResources.Common.CreativeMode;
            _survivalButton.Label.text = LangResources.Common.SingleplayerSurvivalMode;
            _ownMapsButton.Label.text = LangResources.OwnedRooms.MyMaps;
            _refreshButton.Label.text = LangResources.Common.Refresh;
        }

        private void BackgroundOnClick()
        {
            CreateOwnedRoomPartialView.CloseDropDowns(null);
        }

        /// <summary>
        /// Does nothing unless the alternative design flag is on, so the prefab's own look stays in
        /// place by default.
        /// </summary>
        private void ChangeInterfaceDesign()
        {
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            _background.applyGradient = true;
            _background.gradientTop = new Color32(94, 214, 245, 255);
            _background.gradientBottom = new Color32(78, 140, 190, 255);

            // The title's backdrop is the UISprite on the label's parent transform.
            var labelBackground = _label.cachedTransform.parent.GetComponent<UISprite>();
            labelBackground.gradientTop = new Color32(61, 124, 178, 255);
            labelBackground.gradientBottom = new Color32(48, 57, 84, 255);
            _label.color = new Color32(0, 0, 0, 150);

            _backButton.defaultColor = _refreshButton.defaultColor = new Color32(121, 211, 235, 255);
            _refreshButton.Label.color = new Color32(255, 255, 255, 170);

            _ownMapsButton.UnselectedColor = _survivalButton.UnselectedColor = _creativeButton.UnselectedColor =
                _friendsRoomsButton.UnselectedColor = _findButton.UnselectedColor = new Color32(120, 176, 200, 255);
            _ownMapsButton.SelectedColor = _survivalButton.SelectedColor = _creativeButton.SelectedColor =
                _friendsRoomsButton.SelectedColor = _findButton.SelectedColor = new Color32(134, 219, 255, 255);


            var ownMapsLabel = _ownMapsButton.Label;
            var survivalLabel = _survivalButton.Label;
            var creativeLabel = _creativeButton.Label;


            creativeLabel.color =
                ownMapsLabel.color = survivalLabel.color = new Color32(255, 255, 255, 150);
            _innerBackground.applyGradient = true;
            _innerBackground.gradientTop = new Color32(150, 222, 255, 255);
            _innerBackground.gradientBottom = new Color32(75, 113, 171, 255);
        }

        /// <summary>
        /// Only the three sorted lists are emptied; the partial views' lists are left as they are.
        /// </summary>
        private void ClearLists()
        {
            foreach (var keyValuePair in _lists)
            {
                keyValuePair.Value.PutAll();
            }
        }

        /// <summary>
        /// Forwards the filter of the list's current model to ListLabelClicked.
        /// </summary>
        private void LabelOnClicked(IOwnedRoomsItemsList<IOwnedRoomsListItem> ownedRoomsItemsList)
        {
            OnListLabelClicked(ownedRoomsItemsList.Model.Filter);
        }

        private void ListOnClicked(pRoom pRoom, OwnedRoomsAction ownedRoomsAction, OwnedRoomsFilter filter)
        {
            OnItemClicked(pRoom, ownedRoomsAction, filter);
        }

        private void OnItemClicked(pRoom room, OwnedRoomsAction action, OwnedRoomsFilter filter)
        {
            ItemClicked?.Invoke(room, action, filter);
        }

        private void OnListLabelClicked(OwnedRoomsFilter filter)
        {
            ListLabelClicked?.Invoke(filter);
        }

        /// <summary>
        /// The state is applied before the event is raised, so handlers see CurrentState already
        /// updated.
        /// </summary>
        private void OnStateSet(OwnedRoomWindowState state)
        {
            SetState(state);

            StateSet?.Invoke(state);
        }

        /// <summary>
        /// Create maps to OwnMaps, so editing or creating a room keeps the own-maps tab
        /// highlighted. Every other tab is deselected, and a state with no tab leaves all of them
        /// deselected.
        /// </summary>
        private void SetTabSelectedState(OwnedRoomWindowState state)
        {
            if (state == OwnedRoomWindowState.Create)
            {
                state = OwnedRoomWindowState.OwnMaps;
            }

            foreach (var tab in _tabs)
            {
                tab.Value.SetSelectedState(tab.Key == state);
            }
        }

        #endregion
    }
}
