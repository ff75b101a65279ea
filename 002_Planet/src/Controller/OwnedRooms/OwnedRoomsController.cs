/*
 * Drives the room browser window: it switches between tabs (survival, creative, own maps, friends,
 * recent, find), asks the server for the matching room lists and turns each reply into a list
 * model the view shows. One list model is kept per filter and refilled by SetModel, which wraps
 * each protocol room with the like state stored in options and the owner's friendship status. Room
 * create, edit and delete go through the process action service behind a spinner, and server
 * success or failure events close the spinner and reload the tab the action came from. Joining
 * records the room at the front of the recent list in options and closes the window, handing the
 * selected room to Closed subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Enums.View;
using Planet.Tools.Extensions;
using Planet.Model.Options;
using Planet.Model.View.OwnedRooms;
using Planet.Scripts.Enums.View;
using Planet.Service.Friendship;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.View;
using Planet.View.Factory;
using Planet.View.OwnedRooms;
using Planet.View.OwnedRooms.List;
using Planet.View.OwnedRooms.Partial;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Spinner;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.OwnedRooms
{
  public class OwnedRoomsController : OffsettableViewController, IOwnedRoomsController
  {
    private readonly IAccount _account;
    private readonly IFriendshipService _friendshipService;
    private readonly IOptions _options;
    private readonly IOptionsService _optionsService;
    /// <summary>
    /// List model per filter; SetModel refills it and SetListsContent passes it to the view.
    /// </summary>
    private readonly Dictionary<OwnedRoomsFilter, IOwnedRoomsItemsListViewModel> _ownedRoomListModels;
    private readonly IProcessActionService _processActionService;
    private readonly ISpinnerController _spinnerController;
    private readonly IToolsService _toolsService;
    private readonly IOwnedRoomsView _view;
    private readonly IWindowsService _windowsService;
    /// <summary>
    /// Game mode the survival and creative tabs use to cut general room lists in
    /// ProcessEventServiceOnRoomList.
    /// </summary>
    private pGameMode _currentGameTypeFilter;
    private OwnedRoomWindowState _currentState;
    /// <summary>
    /// True while the create window is open for an existing room, so a save sends an edit instead
    /// of a create.
    /// </summary>
    private bool _isEditing;
    /// <summary>
    /// List the last clicked item came from; the success handler uses it to pick the tab to reload
    /// after an edit or delete.
    /// </summary>
    private OwnedRoomsFilter _itemActionSource;
    /// <summary>
    /// Room picked by the last click or creation; Close hands it to Closed subscribers and then
    /// clears it.
    /// </summary>
    private pRoom _selectedRoom;
    
    public OwnedRoomsController( IViewStack viewStack, IAdsToolsController adsToolsController, IOwnedRoomsView view,
      IProcessEventService processEventService, IProcessActionService processActionService, IOptions options,
      IFriendshipService friendshipService, IWindowsService windowsService, IToolsService toolsService,
      IGenericFactory<IOwnedRoomsItemsListViewModel> ownedRoomsItemsListViewModelFactory,
      IPoolableFactory<ITemplateListItem> templateListItemFactory, IAccount account,
      ISpinnerController spinnerController, IOptionsService optionsService ) : base( viewStack, adsToolsController, view )
    {
      _view = view;
      _processActionService = processActionService;
      _options = options;
      _friendshipService = friendshipService;
      _windowsService = windowsService;
      _toolsService = toolsService;
      _account = account;
      _spinnerController = spinnerController;
      _optionsService = optionsService;

      _ownedRoomListModels = new Dictionary<OwnedRoomsFilter, IOwnedRoomsItemsListViewModel>();

      // Every filter value gets its model up front, so indexing the dictionary by any filter later
      // never misses a key.
      foreach( OwnedRoomsFilter ownedRoomsFilter in Enum.GetValues( typeof( OwnedRoomsFilter ) ) )
        _ownedRoomListModels.Add( ownedRoomsFilter, ownedRoomsItemsListViewModelFactory.Create() );

      _view.StateSet += ViewOnStateSet;
      _view.ItemClicked += ViewOnItemClicked;

      ( _view.OwnMapsPartialView as IOwnedRoomsWithActionButtonPartialView ).ActionButtonClicked += OwnMapsPartialViewOnActionButtonClicked;
      ( _view.FindRoomsPartialView as IOwnedRoomsWithActionButtonPartialView ).ActionButtonClicked += FindRoomsPartialViewOnActionButtonClicked;
      _view.CreateOwnedRoomPartialView.Saved += CreateOwnedRoomPartialViewOnSaved;
      _view.ListLabelClicked += ViewOnListLabelClicked;

      // Each configured map template gets its own list item in the create window.
      foreach( pMapTemplate pMapTemplate in toolsService.SetupProtocolSettings.MapTemplateIds )
        _view.CreateOwnedRoomPartialView.SetTemplateItem( pMapTemplate, templateListItemFactory.Create() );

      processEventService.RoomList += ProcessEventServiceOnRoomList;
      processEventService.RoomCreated += ProcessEventServiceOnRoomCreated;
      processEventService.FoundRooms += ProcessEventServiceOnFoundRooms;
      processEventService.ActionFailed += ProcessEventServiceOnActionFailed;
      processEventService.ActionSucceeded += ProcessEventServiceOnCRUDSucceeded;
      processEventService.JoinMapFailed += ProcessEventServiceOnJoinMapFailed;
      processEventService.MapLeft += ProcessEventServiceOnMapLeft;
    }

    public event Action<pRoom> Closed;

    public override void ShowView( bool nonStackable )
    {
      base.ShowView( nonStackable );
      // Each fresh show starts on the survival tab, which sets the game mode filter and requests
      // the general room lists.
      _currentState = OwnedRoomWindowState.Survival;
      SetState( _currentState );
    }

    public void ShowLastStateAndRefreshLikes()
    {
      // Reopens the window without requesting lists again; the like flag of every cached room is
      // reread from options so ratings changed meanwhile show up, and models that never received
      // rooms are skipped.
      foreach (KeyValuePair<OwnedRoomsFilter,IOwnedRoomsItemsListViewModel> keyValuePair in _ownedRoomListModels)
      {
        if (keyValuePair.Value.Rooms == null)
          continue;

        foreach ( Room room in keyValuePair.Value.Rooms )
          room.IsLiked = IsRoomLiked(room.PRoom.id);
      }
      _view.RefreshLists();
      base.ShowView( false );
    }

    public override void Close( bool forcibly = false )
    {
      // A forced close drops all Closed subscribers without notifying them; a normal close hands
      // them the selected room, which may be null, for example after Escape.
      if( forcibly )
        Closed = null;
      else
        OnClosed( _selectedRoom );

      _selectedRoom = null;

      base.Close( forcibly );
    }

    private void CreateOwnedRoomPartialViewOnSaved( pRoom pRoom )
    {
      // The spinner is closed by the success, failure or room-created handler once the server
      // answers.
      _spinnerController.Show(WaitingType.None, 3L, SpinnerPriority.None );

      if( _isEditing )
        _processActionService.EditRoomAction( pRoom );
      else
        _processActionService.CreateRoomAction( pRoom );
    }

    private void DeleteRoomDialogWindowControllerOnClosed( WindowButtonType windowButtonType )
    {
      // Unsubscribes first, because the handler is added again on every delete click and must run
      // once per dialog.
      _windowsService.DialogWindowController.Closed -= DeleteRoomDialogWindowControllerOnClosed;

      switch( windowButtonType )
      {
        case WindowButtonType.Positive:
          _spinnerController.Show(WaitingType.None, 3L, SpinnerPriority.None );
          _processActionService.DeleteRoomAction( _selectedRoom.id );
          // Deleting from search results reruns the current search so the found list is refreshed.
          if( _itemActionSource == OwnedRoomsFilter.Found )
            FindRooms();
          break;
        case WindowButtonType.Negative:
          break;
        default:
          SLogger.LogException( new ArgumentOutOfRangeException( "windowButtonType", windowButtonType, null ) );
          break;
      }
    }

    private void FindRoomsPartialViewOnActionButtonClicked()
    {
      if( !ProcessingEscape )
        return;

      FindRooms();
    }

    private void MessageWindowControllerOnClosed()
    {
      _windowsService.MessageWindowController.Closed -= MessageWindowControllerOnClosed;

      // After the invalid-name message, the found list is emptied if the find tab is still
      // showing.
      if( _view.CurrentState == OwnedRoomWindowState.Find )
        SetEmptyFoundListContent();
    }

    private void OwnMapsPartialViewOnActionButtonClicked()
    {
      // Limit maximum rooms count
      if( _account.MaxOwnedRoomsCount <= _ownedRoomListModels[OwnedRoomsFilter.OwnMaps].Items.Count )
      {
        _windowsService.MessageWindowController.ShowRoomLimitExceededMessage();
        return;
      }

      _isEditing = false;

      // New rooms start from a random configured template, open to everyone for joining and
      // editing, in survival mode.
      pRoom room = new pRoom
      {
        template_id = _toolsService.SetupProtocolSettings.MapTemplateIds.GetRandomItem().id,
        join_privilege = pMapPrivilege.ALL,
        edit_privilege = pMapPrivilege.ALL,
        game_mode = pGameMode.SURVIVAL
      };

      _view.ShowCreateRoomWindow( room, _isEditing );
    }

    private void ProcessEventServiceOnActionFailed( ActionError actionError, pMessage.Type type )
    {
      // Failures are handled only while the window is shown.
      if( !View.IsShown )
        return;

      switch( actionError )
      {
        case ActionError.MapCountReachedCurrentLimit:
          _windowsService.MessageWindowController.ShowRoomLimitExceededMessage();
          break;
        case ActionError.InvalidInput:
        case ActionError.TooManyTemporarilyBannedUntil:
          _windowsService.MessageWindowController.ShowInvalidRoomNameMessage();
          _windowsService.MessageWindowController.Closed += MessageWindowControllerOnClosed;
          break;
        case ActionError.SubscriptionInsufficient:
          Close( false );
          break;
        default:
          // Only the three handled groups of errors reach the spinner close below; any other error
          // returns here with the spinner left as it is.
          return;
      }

      _spinnerController.Close( SpinnerPriority.None );
    }

    private void ProcessEventServiceOnCRUDSucceeded( pMessage.Type actionType )
    {
      if( !View.IsShown )
        return;

      _spinnerController.Close( SpinnerPriority.None );

      switch( actionType )
      {
        case pMessage.Type.EDIT_ROOM_ACTION:
        case pMessage.Type.DELETE_ROOM_ACTION:
          // After an edit or delete the tab the item came from is reloaded; an unexpected source
          // is logged and falls back to the survival tab.
          switch (_itemActionSource)
          {
            case OwnedRoomsFilter.Found:
              SetState( OwnedRoomWindowState.Find );
              break;
            case OwnedRoomsFilter.OwnMaps:
              SetState( OwnedRoomWindowState.OwnMaps );
              break;
            default:
              SLogger.LogError( SLogger.LogComponents.OwnedRooms, "Item can't be CRUD from such list: " + actionType );
              SetState( OwnedRoomWindowState.Survival );
              break;
          }

          break;
        default:
          return;
      }
    }

    private void ProcessEventServiceOnFoundRooms( List<pRoom> rooms )
    {
      SLogger.Log( SLogger.LogComponents.OwnedRooms, () => string.Format( "ProcessEventServiceOnFoundRooms [rooms.Count {0}]", rooms.Count ) );

      SetModel( rooms, OwnedRoomsFilter.Found );
    }

    private void ProcessEventServiceOnJoinMapFailed( ActionError actionError )
    {
      // A failed join requests the rooms of the last tab again.
      ShowViewAndRequestRooms( _currentState );
    }

    private void ProcessEventServiceOnMapLeft( bool isRoomAccessible )
    {
      // Leaving a room that is still accessible needs no refresh; otherwise the last tab's rooms
      // are requested again.
      if( isRoomAccessible )
        return;

      ShowViewAndRequestRooms( _currentState );
    }

    private void ProcessEventServiceOnRoomCreated( pRoom room )
    {
      // A created room switches to the own-maps tab, closes the spinner and closes the window with
      // the new room as the selection, so Closed subscribers receive it.
      if( IsShown )
      {
        _currentState = OwnedRoomWindowState.OwnMaps;
        SetState( _currentState );
        _spinnerController.Close( SpinnerPriority.None );
        _selectedRoom = room;
        Close( false );
      }
      else
      {
        SLogger.LogError( "Received RoomCreated event while view wasn't shown" );
      }
    }

    private void ProcessEventServiceOnRoomList( pRoomListType pRoomListType, List<pRoom> rooms )
    {
      SLogger.Log( SLogger.LogComponents.OwnedRooms, () => string.Format( "ProcessEventServiceOnRoomList [pRoomListType : {0}; rooms.Count {1}]", pRoomListType, rooms.Count ) );
      // Own and found lists are ordered by days till expiration, longest first; the recent list is
      // pruned and put in join order; any other filter keeps only rooms of the current game mode.
      OwnedRoomsFilter filter = pRoomListType.ToOwnedRoomsFilter();
      switch( filter )
      {
        case OwnedRoomsFilter.Found:
        case OwnedRoomsFilter.OwnMaps:
          SetModel( rooms.OrderByDescending( r => r.days_till_expiration ), filter );
          break;
        case OwnedRoomsFilter.Recent:
          RemoveDeletedRoomsFromRecentList( rooms );
          SetModel( SortRoomsByRecentOrder( rooms ), filter );
          break;
        default:
          SetModel( rooms.Where( r => r.game_mode == _currentGameTypeFilter ), filter );
          break;
      }
    }

    private void ViewOnItemClicked( pRoom room, OwnedRoomsAction ownedRoomsAction, OwnedRoomsFilter source )
    {
      _itemActionSource = source;

      // Id 0 is logged as an error and the click ignored, though the source has already been
      // recorded.
      if( room.id == 0 )
      {
        SLogger.LogError( string.Format( "room.id: {0} for pGameMode: {1}", room.id, room.game_mode ), true );
        return;
      }

      _selectedRoom = room;

      switch( ownedRoomsAction )
      {
        case OwnedRoomsAction.Join:
          // The joined room moves to the front of the recent list before the window closes; on the
          // recent tab that list is requested again so its order reflects the join.
          AddRecentJoinRoom();
          if( _currentState == OwnedRoomWindowState.RecentRooms )
            ShowViewAndRequestRooms( _currentState );
          Close();
          string title = "Owned Room Join";
          Dictionary<string, string> dictionary = new Dictionary<string, string>();
          dictionary.Add( "Source", source.ToString() );
          dictionary.Add( "Game Mode", room.game_mode.ToString() );
          dictionary.Add( "Template Id", room.template_id.ToString() );
          dictionary.Add( "Edit Privilege", room.edit_privilege.ToString() );
          dictionary.Add( "Join Privilege", room.join_privilege.ToString() );
          AnalyticsWrapper.LogEventWithParameters( title, dictionary );
          break;
        case OwnedRoomsAction.Edit:
          _isEditing = true;
          _view.ShowCreateRoomWindow( _selectedRoom, _isEditing );
          break;
        case OwnedRoomsAction.Delete:
          // The answer arrives in DeleteRoomDialogWindowControllerOnClosed, which deletes
          // _selectedRoom on a positive button.
          _windowsService.DialogWindowController.ShowDeleteOwnedRoomDialog();
          _windowsService.DialogWindowController.Closed += DeleteRoomDialogWindowControllerOnClosed;
          break;
        default:
          SLogger.LogException( new ArgumentOutOfRangeException( "ownedRoomsAction", ownedRoomsAction, null ) );
          break;
      }
    }

    private void ViewOnListLabelClicked( OwnedRoomsFilter ownedRoomsFilter )
    {
      // Clicking a list label reverses the order of that list model and redraws it.
      _ownedRoomListModels[ownedRoomsFilter].Reverse();
      SetListsContent( ownedRoomsFilter );
    }

    private void ViewOnStateSet( OwnedRoomWindowState state )
    {
      ShowViewAndRequestRooms( state );
    }

    protected override void OnEscapePressed()
    {
      _selectedRoom = null;
      base.OnEscapePressed();
    }

    private void AddRecentJoinRoom()
    {
      // Moves the id to the front, removing an existing entry first so no id appears twice; e.g.
      // [5, 8, 2] after joining 2 becomes [2, 5, 8]. The updated list is then saved through the
      // options service.
      long roomId = _selectedRoom.id;

      if (_options.RecentRoomIds.Contains(roomId))
      {
        _options.RecentRoomIds.Remove(roomId);
      }

      _options.RecentRoomIds.Insert(0, roomId);

      _optionsService.SetRecentRoomIds(_options.RecentRoomIds);
    }

    private void FindRooms()
    {
      string searchText = _view.FindRoomsPartialView.InputValue;
      // An empty search box sends no request and leaves the found list as it is.
      if( string.IsNullOrEmpty( searchText ) )
        return;

      _processActionService.FindRoomsAction( searchText );
    }

    private void FindRoomsAfterRoomEdit( string searchText )
    {
      _view.FindRoomsPartialView.InputValue = searchText;
      FindRooms();
    }

    private bool? IsRoomLiked( long roomId )
    {
      // Null marks a room with no stored rating in options, distinct from a stored false.
      if( !_options.RatedRoomsIds.ContainsKey( roomId ) )
        return null;

      return _options.RatedRoomsIds[roomId];
    }

    private void OnClosed( pRoom room )
    {
      Action<pRoom> action = Closed;
      if( action != null )
        action( room );
    }

    private void RemoveDeletedRoomsFromRecentList( List<pRoom> rooms )
    {
      List<long> recentRoomIds = _options.RecentRoomIds;
      // Walks backwards so RemoveAt does not shift entries not yet checked; ids with no returned
      // room are dropped and the pruned list is saved, e.g. stored [4, 7, 9] with rooms 4 and 9
      // returned leaves [4, 9].
      for (int i = recentRoomIds.Count - 1; i >= 0; i--)
      {
        if (!rooms.Exists(r => r.id == recentRoomIds[i]))
          recentRoomIds.RemoveAt(i);
      }

      _optionsService.SetRecentRoomIds(recentRoomIds);
    }

    private void RequestRoomLists()
    {
      // The general tabs request three lists; replies that map to no special filter are cut to
      // _currentGameTypeFilter when they arrive.
      _processActionService.ListRoomsRequestAction( pRoomListType.ROOMS_BY_LIKES, null );
      _processActionService.ListRoomsRequestAction( pRoomListType.ROOMS_BY_ONLINE, null );
      _processActionService.ListRoomsRequestAction( pRoomListType.NEWEST_ROOMS, null );
    }

    /// <summary>
    /// Sets the found model to no items and redraws it; used when there is no search text or the
    /// search name was rejected.
    /// </summary>
    private void SetEmptyFoundListContent()
    {
      _ownedRoomListModels[OwnedRoomsFilter.Found].SetItems( null, OwnedRoomsFilter.Found );
      SetListsContent( OwnedRoomsFilter.Found );
    }

    private void SetListsContent( OwnedRoomsFilter filter )
    {
      _view.SetListsContent( _ownedRoomListModels[filter], filter );
    }

    private void SetModel( IEnumerable<pRoom> rooms, OwnedRoomsFilter filter )
    {
      // Each protocol room is wrapped with the player id, the owner's friendship status and the
      // stored like state, then the filter's model is replaced and the view redrawn.
      List<Room> list =
        rooms.Select(
            r =>
            {
              bool? isLiked = IsRoomLiked(r.id);
              return new Room(r, _account.PlayerId, _friendshipService.GetFriendshipStatus(r.owner_id), isLiked);
            })
          .ToList();
      
      _ownedRoomListModels[filter].SetItems( list, filter );
      SetListsContent( filter );
    }

    private void SetState( OwnedRoomWindowState state )
    {
      // The view switches its tab first, then the rooms for that tab are requested.
      _view.SetState( state );
      ShowViewAndRequestRooms( state );
    }

    private void ShowViewAndRequestRooms( OwnedRoomWindowState state )
    {
      // The state is stored before requesting so join-failure and map-left events can later
      // re-request the same tab.
      _currentState = state;
      SLogger.Log( SLogger.LogComponents.OwnedRooms, () => "RequestRooms: " + state );

      switch( state )
      {
        case OwnedRoomWindowState.Find:
          // The search text is read before the find partial is shown; with text the search runs
          // again, e.g. when coming back after an edit, otherwise the found list is emptied.
          string searchText = _view.FindRoomsPartialView.InputValue;
          _view.ShowFindRoomsPartial();
          if (string.IsNullOrEmpty(searchText))
            SetEmptyFoundListContent();
          else
            FindRoomsAfterRoomEdit(searchText);
          break;
        case OwnedRoomWindowState.Creative:
          _currentGameTypeFilter = pGameMode.CREATIVE;
          RequestRoomLists();
          break;
        case OwnedRoomWindowState.Survival:
          _currentGameTypeFilter = pGameMode.SURVIVAL;
          RequestRoomLists();
          break;
        case OwnedRoomWindowState.OwnMaps:
          _processActionService.ListRoomsRequestAction( pRoomListType.USER_ROOMS, null );
          _view.ShowOwnMapsPartial();
          break;
        case OwnedRoomWindowState.FriendsRooms:
          _processActionService.ListRoomsRequestAction( pRoomListType.FRIENDS_ROOMS, null );
          _view.ShowFriendsRoomsPartial();
          break;
        case OwnedRoomWindowState.RecentRooms:
          // With no recent ids nothing is requested and the recent partial is not shown.
          if (_options.RecentRoomIds.Count != 0)
          {
            _processActionService.ListRoomsRequestAction(pRoomListType.ROOMS_BY_IDS, _options.RecentRoomIds);
            _view.ShowRecentRoomsPartial();
          }
          break;
        default:
          SLogger.LogException( new ArgumentOutOfRangeException( "state", state, null ) );
          break;
      }
    }

    private IEnumerable<pRoom> SortRoomsByRecentOrder(List<pRoom> rooms)
    {
      // Puts each room at the index its id has in the recent id list, so rooms come back in join
      // order; e.g. ids [9, 4] and rooms [4, 9] give [9, 4]. It expects every room id in that list
      // and, after pruning, one id per returned room.
      pRoom[] sortedRooms = new pRoom[rooms.Count];

      for (int i = 0, count = rooms.Count; i < count; i++)
      {
        int indexOfNew = _options.RecentRoomIds.IndexOf(rooms[i].id);
        sortedRooms[indexOfNew] = rooms[i];
      }
      return sortedRooms;
    }

  }
}
