/*
 * Hands out view controllers by resolving each requested interface from the Zenject container
 * given to the base Factory. Each method is a single resolve, so whether a call returns a new or a
 * shared instance depends on how that interface is bound. Two methods do more: players-list
 * windows are resolved by an identifier string, and the user info window controller is configured
 * for the game type before it is returned. Some method names differ from the interface they
 * return, so callers should go by the return type.
 */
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
using Planet.Controller.GenderAgeSelection;
using Planet.Controller.MainMenu.SinglePlayer;
using Planet.Controller.MainMenu.Tips;
using Planet.Controller.MultipleInputWindow;
using Planet.Controller.Friendship;
using Planet.Controller.Game.Windows.UserInfoWindow;
using Planet.Controller.MainMenu.UpdateWindow;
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
using Planet.Enums;
using Zenject;
using Zenjector;

namespace Planet.Controller
{
    internal class ViewControllerFactory : Factory, IViewControllerFactory
    {
        /// <summary>
        /// The container is passed to the base class and is reached here through Container.
        /// </summary>
        public ViewControllerFactory(DiContainer container) : base(container) {}

        public IAdsToolsController CreateAdsToolsController()
        {
            // If the interface has no binding, Zenject throws from Resolve and the exception
            // reaches the caller; the same holds for every method below.
            return Container.Resolve<IAdsToolsController>();
        }

        public IBackgroundBlockController CreateBackgroundBlockController()
        {
            return Container.Resolve<IBackgroundBlockController>();
        }

        public IBadReviewInputWindowController CreateBadReviewInputWindowController()
        {
            return Container.Resolve<IBadReviewInputWindowController>();
        }

        public IChatInputWindowController CreateChatInputWindowController()
        {
            return Container.Resolve<IChatInputWindowController>();
        }

        /// <summary>
        /// Despite the method name, this resolves the ITipsController binding.
        /// </summary>
        public ITipsController CreateComicsController()
        {
            return Container.Resolve<ITipsController>();
        }

        public IControlsHelpController CreateControlsHelpController()
        {
            return Container.Resolve<IControlsHelpController>();
        }

        public IDialogCheckboxWindowController CreateDialogCheckboxWindowController()
        {
            return Container.Resolve<IDialogCheckboxWindowController>();
        }

        public IDialogWindowController CreateDialogWindowController()
        {
            return Container.Resolve<IDialogWindowController>();
        }

        public IDieWindowController CreateDieWindowController()
        {
            return Container.Resolve<IDieWindowController>();
        }

        public IFancyMessageWindowController CreateFancyMessageWindowController()
        {
            return Container.Resolve<IFancyMessageWindowController>();
        }

        public IFilterChatWindowController CreateFilterChatWindowController()
        {
            return Container.Resolve<IFilterChatWindowController>();
        }

        public IFPSController CreateFPSController()
        {
            return Container.Resolve<IFPSController>();
        }

        public IFriendshipController CreateFriendshipController()
        {
            return Container.Resolve<IFriendshipController>();
        }

        /// <summary>
        /// Resolves the general two-checkbox dialog binding, so anything else resolving
        /// ITwoCheckboxDialogWindowController gets the same kind of instance.
        /// </summary>
        public ITwoCheckboxDialogWindowController CreateFriendshipPermissionsWindowController()
        {
            return Container.Resolve<ITwoCheckboxDialogWindowController>();
        }

        public IGenderAgeSelectionWindowController CreateGenderAgeSelectionWindowController()
        {
            return Container.Resolve<IGenderAgeSelectionWindowController>();
        }

        public IGoodReviewDialogWindowController CreateGoodReviewDialogWindowController()
        {
            return Container.Resolve<IGoodReviewDialogWindowController>();
        }

        public IInputWindowController CreateInputWindowController()
        {
            return Container.Resolve<IInputWindowController>();
        }

        /// <summary>
        /// The method name says view, but it resolves the IMapWindowController binding.
        /// </summary>
        public IMapWindowController CreateMapViewController()
        {
            return Container.Resolve<IMapWindowController>();
        }

        public IMediaShareController CreateMediaShareController()
        {
            return Container.Resolve<IMediaShareController>();
        }

        public IMessageWindowController CreateMessageWindowController()
        {
            return Container.Resolve<IMessageWindowController>();
        }

        public IMultipleInputWindowController CreateMultipleInputWindowController()
        {
            return Container.Resolve<IMultipleInputWindowController>();
        }

        public INicknameController CreateNicknameController()
        {
            return Container.Resolve<INicknameController>();
        }

        public IOnlineHelpController CreateOnlineHelpController()
        {
            return Container.Resolve<IOnlineHelpController>();
        }

        public IOwnedRoomsController CreateOwnedRoomsController()
        {
            return Container.Resolve<IOwnedRoomsController>();
        }

        public IPlayersListWindowController CreatePlayersListViewController(string type)
        {
            // type is used as the Zenject binding identifier, so each id must match one with which
            // a players-list controller was bound.
            return Container.ResolveId<IPlayersListWindowController>(type);
        }

        public IRateUsWindowController CreateRateUsWindowController()
        {
            return Container.Resolve<IRateUsWindowController>();
        }

        public IRentChunkWindowController CreateRentChunkController()
        {
            return Container.Resolve<IRentChunkWindowController>();
        }

        public IRentedChunksListWindowController CreateRentedChunksListWindowController()
        {
            return Container.Resolve<IRentedChunksListWindowController>();
        }

        public IReportProblemWindowController CreateReportProblemWindowController()
        {
            return Container.Resolve<IReportProblemWindowController>();
        }

        public IScreenshotWindowController CreateScreenshotWindowController()
        {
            return Container.Resolve<IScreenshotWindowController>();
        }

        public ISingleplayerController CreateSingleplayerController()
        {
            return Container.Resolve<ISingleplayerController>();
        }

        public ISkinListController CreateSkinListController()
        {
            return Container.Resolve<ISkinListController>();
        }

        public ISliderWindowController CreateSliderWindowController()
        {
            return Container.Resolve<ISliderWindowController>();
        }

        public IThreeButtonsCheckboxDialogWindowController CreateThreeButtonsCheckboxDialogWindowController()
        {
            return Container.Resolve<IThreeButtonsCheckboxDialogWindowController>();
        }

        public IThreeButtonsDialogWindowController CreateThreeButtonsDialogWindowController()
        {
            return Container.Resolve<IThreeButtonsDialogWindowController>();
        }

        public ITTLController CreateTTLController()
        {
            return Container.Resolve<ITTLController>();
        }

        public IUpdateWindowController CreateUpdateWindowController()
        {
            return Container.Resolve<IUpdateWindowController>();
        }

        public IUserInfoWindowController CreateUserInfoWindowController(GameType gameType)
        {
            // Resolved first and configured afterwards, so the flag below is set on whatever
            // instance the binding supplies.
            var userInfoWindowController = Container.Resolve<IUserInfoWindowController>();
            // Survival requires friendship for teleport and every other game type does not; if the
            // binding is shared, each call overwrites the flag for all holders.
            userInfoWindowController.SetRequiresFriendshipForTeleport(gameType == GameType.Survival);
            return userInfoWindowController;
        }

        public IStoreController CreateStoreController()
        {
            return Container.Resolve<IStoreController>();
        }

        public IOptionsController CreateOptionsController()
        {
            return Container.Resolve<IOptionsController>();
        }
        public IDailyBonusWindowController CreateDailyBonusWindowController()
        {
            return Container.Resolve<IDailyBonusWindowController>();
        }
    }
}
