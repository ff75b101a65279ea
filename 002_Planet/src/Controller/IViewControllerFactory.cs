using Planet.Controller.Friendship;
using Planet.Controller.Game.DebugPanel;
using Planet.Controller.Game.GameMenu;
using Planet.Controller.Game.HUD;
using Planet.Controller.Game.HUD.FilterChatWindow;
using Planet.Controller.Game.HUD.FPS;
using Planet.Controller.Game.HUD.MediaShare;
using Planet.Controller.Game.HUD.Nickname;
using Planet.Controller.Game.HUD.TTL;
using Planet.Controller.Game.RentChunk;
using Planet.Controller.Game.Survival;
using Planet.Controller.Game.Windows.ListWindows.PlayersList;
using Planet.Controller.Game.Windows.ListWindows.RentedChunksListWindow;
using Planet.Controller.Game.Windows.MapWindow;
using Planet.Controller.Game.Windows.UserInfoWindow;
using Planet.Controller.GenderAgeSelection;
using Planet.Controller.MainMenu.SinglePlayer;
using Planet.Controller.MainMenu.Tips;
using Planet.Controller.MainMenu.UpdateWindow;
using Planet.Controller.MultipleInputWindow;
using Planet.Controller.OnlineHelp;
using Planet.Controller.OwnedRooms;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.ControlsHelp;
using Planet.Controller.Shared.Options;
using Planet.Controller.Shared.Windows.ChatInputWindow;
using Planet.Controller.Shared.Windows.DailyBonusWindow;
using Planet.Controller.Shared.Windows.DialogCheckboxWindow;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Controller.Shared.Windows.MessageWindow;
using Planet.Controller.Shared.Windows.RateUsWindow;
using Planet.Controller.Shared.Windows.ReportProblemWindow;
using Planet.Controller.Shared.Windows.ScreenshotWindow;
using Planet.Controller.Shared.Windows.SliderWindow;
using Planet.Controller.Shared.Windows.ThreeButtonsCheckboxDialogWindow;
using Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow;
using Planet.Controller.Store;
using Planet.Controller.Store.SkinList;
using Zenjector.Interface;

namespace Planet.Controller
{
	/// <summary>
	/// Creates the view controllers used across menus and the game. Most Create methods take no
	/// arguments. Two are parameterised: CreatePlayersListViewController takes a string type, and
	/// CreateUserInfoWindowController takes a GameType. Method names do not always match the
	/// returned interface. CreateComicsController returns ITipsController, CreateMapViewController
	/// returns IMapWindowController, CreatePlayersListViewController returns
	/// IPlayersListWindowController, CreateRentChunkController returns IRentChunkWindowController,
	/// and CreateFriendshipPermissionsWindowController returns ITwoCheckboxDialogWindowController.
	/// Search by return type when looking for a window. Several of the returned interfaces extend
	/// IReleasable, such as the message, rent chunk, friendship, media share, report problem,
	/// screenshot, daily bonus and FPS controllers. Whoever creates one of these is the one that
	/// releases it.
	/// </summary>
	public interface IViewControllerFactory : IFactory
	{
        /// <summary>
        /// Gets the adverts tools controller for displaying ad - Add Close Play
        /// </summary>
        IAdsToolsController CreateAdsToolsController();
        /// <summary>
        /// Gets the background block controller.
        /// </summary>
        IBackgroundBlockController CreateBackgroundBlockController();
		/// <summary>
		/// Gets the bad review input window controller.
		/// </summary>
		IBadReviewInputWindowController CreateBadReviewInputWindowController();
		/// <summary>
		/// Gets the input window controller.
		/// </summary>
		IChatInputWindowController CreateChatInputWindowController();
		/// <summary>
		/// Gets the tips controller.
		/// </summary>
		ITipsController CreateComicsController();
		/// <summary>
		/// Gets the controls help controller.
		/// </summary>
		IControlsHelpController CreateControlsHelpController();
		/// <summary>
		/// Gets the close game configuration window controller.
		/// </summary>
		IDialogCheckboxWindowController CreateDialogCheckboxWindowController();
		/// <summary>
		/// Gets the close window controller.
		/// </summary>
		IDialogWindowController CreateDialogWindowController();
		/// <summary>
		/// Gets the die window controller.
		/// </summary>
		IDieWindowController CreateDieWindowController();
		/// <summary>
		/// Gets the message window controller.
		/// </summary>
		IFancyMessageWindowController CreateFancyMessageWindowController();
		/// <summary>
		/// Filters the chat window controller
		/// </summary>
		IFilterChatWindowController CreateFilterChatWindowController();
		/// <summary>
		/// Gets the FPS counter controller.
		/// </summary>
		IFPSController CreateFPSController();
		/// <summary>
		/// Gets the friendship controller.
		/// </summary>
		IFriendshipController CreateFriendshipController();
		/// <summary>
		/// Gets the friendship dialog window controller
		/// </summary>
		ITwoCheckboxDialogWindowController CreateFriendshipPermissionsWindowController(); 
		/// <summary>
		/// Gets the gender age selection window controller.
		/// </summary>
		IGenderAgeSelectionWindowController CreateGenderAgeSelectionWindowController();
		/// <summary>
		/// Gets the good review dialog window controller.
		/// </summary>
		IGoodReviewDialogWindowController CreateGoodReviewDialogWindowController();
		/// <summary>
		/// Gets the input window controller.
		/// </summary>
		IInputWindowController CreateInputWindowController();
		/// <summary>
		/// Gets the map window controller.
		/// </summary>
		IMapWindowController CreateMapViewController();
		/// <summary>
		/// Gets the media share controller.
		/// </summary>
		IMediaShareController CreateMediaShareController();
		/// <summary>
		/// Gets the message window controller.
		/// </summary>
		IMessageWindowController CreateMessageWindowController();
		/// <summary>
		/// Gets the multiple input window controller.
		/// </summary>
		IMultipleInputWindowController CreateMultipleInputWindowController();
		/// <summary>
		/// Gets the nickname controller.
		/// </summary>
		INicknameController CreateNicknameController();
		/// <summary>
		/// Gets the online help controller
		/// </summary>
		IOnlineHelpController CreateOnlineHelpController();
		/// <summary>
		/// OwnedRoomsController
		/// </summary>
		IOwnedRoomsController CreateOwnedRoomsController();
		/// <summary>
		/// Gets the players list window controller.
		/// </summary>
		IPlayersListWindowController CreatePlayersListViewController(string type);
		/// <summary>
		/// Gets the rate us window controller.
		/// </summary>
		IRateUsWindowController CreateRateUsWindowController();
		/// <summary>
		/// Gets the chunk rent station controller.
		/// </summary>
		IRentChunkWindowController CreateRentChunkController();
		/// <summary>
		/// Gets the rented chunks list window controller.
		/// </summary>
		IRentedChunksListWindowController CreateRentedChunksListWindowController();
		/// <summary>
		/// Gets the report problem window controller.
		/// </summary>
		IReportProblemWindowController CreateReportProblemWindowController();
		/// <summary>
		/// Gets the screenshot window controller.
		/// </summary>
		IScreenshotWindowController CreateScreenshotWindowController();
		/// <summary>
		/// Gets the singleplayer controller.
		/// </summary>
		ISingleplayerController CreateSingleplayerController();
		/// <summary>
		/// Gets the skin list view controller.
		/// </summary>
		ISkinListController CreateSkinListController();
		/// <summary>
		/// Gets the slider window controller.
		/// </summary>
		ISliderWindowController CreateSliderWindowController();
		/// <summary>
		/// Gets the close game configuration window controller.
		/// </summary>
		IThreeButtonsCheckboxDialogWindowController CreateThreeButtonsCheckboxDialogWindowController();
		/// <summary>
		/// Gets the close window controller.
		/// </summary>
		IThreeButtonsDialogWindowController CreateThreeButtonsDialogWindowController();
		/// <summary>
		/// Creates the TTL controller.
		/// </summary>
		ITTLController CreateTTLController();
		/// <summary>
		/// Gets the update window controller.
		/// </summary>
		IUpdateWindowController CreateUpdateWindowController();
		/// <summary>
		/// Gets the user info window controller.
		/// </summary>
		IUserInfoWindowController CreateUserInfoWindowController(Enums.GameType type);
		/// <summary>
		/// Gets the store controller.
		/// </summary>
		IStoreController CreateStoreController();
		/// <summary>
		/// Gets the options controller.
		/// </summary>
		IOptionsController CreateOptionsController();
		/// <summary>
		/// Gets the daily bonus controller.
		/// </summary>
		IDailyBonusWindowController CreateDailyBonusWindowController();
	}
}
