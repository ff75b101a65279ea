using Planet.Ads;
using Planet.Controller.Account;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Controller.Friendship;
using Planet.Controller.Game.DebugPanel;
using Planet.Controller.Game.GameMenu;
using Planet.Controller.Game.HUD.ChatMessagesWindow;
using Planet.Controller.Game.HUD.FPS;
using Planet.Controller.Game.HUD.FilterChatWindow;
using Planet.Controller.Game.HUD.MediaShare;
using Planet.Controller.Game.HUD.MicsStats;
using Planet.Controller.Game.HUD.Module;
using Planet.Controller.Game.HUD.Nickname;
using Planet.Controller.Game.HUD.Notifications;
using Planet.Controller.Game.HUD.PositionInfo;
using Planet.Controller.Game.HUD.Stats.ArmorStats;
using Planet.Controller.Game.HUD.Stats.HungerStats;
using Planet.Controller.Game.HUD.Stats.LivesStats;
using Planet.Controller.Game.HUD.Stats.OxygenStats;
using Planet.Controller.Game.HUD.StatusEffects;
using Planet.Controller.Game.HUD.SystemMessagesWindow;
using Planet.Controller.Game.HUD.TTL;
using Planet.Controller.Game.HUD.TopButtons;
using Planet.Controller.Game.HUD;
using Planet.Controller.Game.Module;
using Planet.Controller.Game.RentChunk;
using Planet.Controller.Game.Survival;
using Planet.Controller.Game.Toolbox.ArmorWindow;
using Planet.Controller.Game.Toolbox.BrewingWindow;
using Planet.Controller.Game.Toolbox.ChestWindow;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Game.Toolbox.DispenserWindow;
using Planet.Controller.Game.Toolbox.DropperWindow;
using Planet.Controller.Game.Toolbox.FurnaceWindow;
using Planet.Controller.Game.Toolbox.Hotbar;
using Planet.Controller.Game.Toolbox.InventoryWindow.CreativeInventoryWindow;
using Planet.Controller.Game.Toolbox.InventoryWindow.TutorialInventoryWindow;
using Planet.Controller.Game.Toolbox.InventoryWindow;
using Planet.Controller.Game.Toolbox.PrivateChestWindow;
using Planet.Controller.Game.Toolbox.SignWindow;
using Planet.Controller.Game.Toolbox.StatusEffectWindow;
using Planet.Controller.Game.Toolbox.SurvivalInventoryWindow.SurvivalInventoryWindow;
using Planet.Controller.Game.Toolbox;
using Planet.Controller.Game.Windows.Achievements;
using Planet.Controller.Game.Windows.ListWindows.PlayersList;
using Planet.Controller.Game.Windows.ListWindows.RentedChunksListWindow;
using Planet.Controller.Game.Windows.MapWindow;
using Planet.Controller.Game.Windows.RegionsMapWindow;
using Planet.Controller.Game.Windows.UserInfoWindow;
using Planet.Controller.Game;
using Planet.Controller.GenderAgeSelection;
using Planet.Controller.Inventory;
using Planet.Controller.MainMenu.GDPRConsentWindow;
using Planet.Controller.MainMenu.SinglePlayer;
using Planet.Controller.MainMenu.Tips;
using Planet.Controller.MainMenu.UpdateWindow;
using Planet.Controller.Map;
using Planet.Controller.MultipleInputWindow;
using Planet.Controller.Network;
using Planet.Controller.OnlineHelp;
using Planet.Controller.OwnedRooms;
using Planet.Controller.ProgressBar;
using Planet.Controller.SFX;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.ControlsHelp;
using Planet.Controller.Shared.Options;
using Planet.Controller.Shared.RandomButton;
using Planet.Controller.Shared.Spinner;
using Planet.Controller.Shared.SpriteDisplayer;
using Planet.Controller.Shared.TopNotification;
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
using Planet.Controller.Store.BuySkinItemWindow;
using Planet.Controller.Store.BuyStoreItemWindow.BuyQuantitativeStoreItemWindow;
using Planet.Controller.Store.BuyStoreItemWindow;
using Planet.Controller.Store.SkinList;
using Planet.Controller.Store;
using Planet.Controller;
using Planet.Enums.View;
using Planet.Enums;
using Planet.Game.Toolbox.InventoryWindowView;
using Planet.Model.Atlas;
using Planet.Model.Audio;
using Planet.Model.Craft;
using Planet.Model.Entity;
using Planet.Model.Environment;
using Planet.Model.Factory;
using Planet.Model.Inventory;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Map;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Network.Protobuf;
using Planet.Model.Options;
using Planet.Model.Particles;
using Planet.Model.RentChunk;
using Planet.Model.Singleplayer.Inventory;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Store;
using Planet.Model.View.Friendship;
using Planet.Model.View.OwnedRooms;
using Planet.Model.View.Windows;
using Planet.Model.View;
using Planet.Service.Achievement;
using Planet.Service.Audio;
using Planet.Service.ChunkContent;
using Planet.Service.Collision;
using Planet.Service.Configuration;
using Planet.Service.EntityPool;
using Planet.Service.Environment;
using Planet.Service.Facebook;
using Planet.Service.Friendship;
using Planet.Service.LicenseVerification;
using Planet.Service.Localization;
using Planet.Service.Mail;
using Planet.Service.Map;
using Planet.Service.MediaShare.ScreenshotMakerWindowView;
using Planet.Service.MediaShare;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Notification;
using Planet.Service.Options;
using Planet.Service.ParticleGenerator;
using Planet.View.Particle;
using Planet.Service.Rate;
using Planet.Service.RentChunk;
using Planet.Service.Rewards;
using Planet.Service.Skin;
using Planet.Service.Store;
using Planet.Service.Survival;
using Planet.Service.Tools;
using Planet.Service.TopNotification;
using Planet.Service.Tutorial;
using Planet.Service.UserInput;
using Planet.Service;
using Planet.Tools.Engine.CoroutineExecutor;
using Planet.Tools.Pool;
using Planet.Tools.Wrappers;
using Planet.Tools;
using Planet.View.Background;
using Planet.View.Entity.Interpolation;
using Planet.View.Entity.Mobs;
using Planet.View.Entity;
using Planet.View.Environment;
using Planet.View.Factory.CraftListItemFactory;
using Planet.View.Factory.FriendshipChatItemFactory;
using Planet.View.Factory.FriendshipListItemFactory;
using Planet.View.Factory.IconListItemFactory;
using Planet.View.Factory.SkinItemFactory;
using Planet.View.Factory.StoreItemViewFactory;
using Planet.View.Factory;
using Planet.View.Friendship.FriendshipChatItem;
using Planet.View.Friendship.FriendshipChatItemsList;
using Planet.View.Friendship.FriendshipItemsList;
using Planet.View.Friendship;
using Planet.View.FriendshipListItem.Friendship;
using Planet.View.Game.DebugPanelView;
using Planet.View.Game.GameMenu;
using Planet.View.Game.HUD.Controls;
using Planet.View.Game.HUD.FPS;
using Planet.View.Game.HUD.MediaShare;
using Planet.View.Game.HUD.Nickname;
using Planet.View.Game.HUD.Notifications;
using Planet.View.Game.HUD.OnScreenMessagesWindow.ChatMessagesWindow;
using Planet.View.Game.HUD.OnScreenMessagesWindow.SystemMessagesWindowView;
using Planet.View.Game.HUD.Position;
using Planet.View.Game.HUD.Stats.ArmorStats;
using Planet.View.Game.HUD.Stats.HungerStats;
using Planet.View.Game.HUD.Stats.LivesStats;
using Planet.View.Game.HUD.Stats.OxygenStats;
using Planet.View.Game.HUD.StatusEffects;
using Planet.View.Game.HUD.TTL;
using Planet.View.Game.HUD.TopButtons;
using Planet.View.Game.HotbarView;
using Planet.View.Game.MiscStats;
using Planet.View.Game.Shared.ListItem.IconListItem;
using Planet.View.Game.SpawnZoneHighlighter;
using Planet.View.Game.Survival;
using Planet.View.Game.Toolbox.ArmorWindow;
using Planet.View.Game.Toolbox.BrewingWindow;
using Planet.View.Game.Toolbox.ChestWindow;
using Planet.View.Game.Toolbox.CraftWindow;
using Planet.View.Game.Toolbox.DispenserWindow;
using Planet.View.Game.Toolbox.DropperWindow;
using Planet.View.Game.Toolbox.FurnaceWindow;
using Planet.View.Game.Toolbox.PrivateChestWindow;
using Planet.View.Game.Toolbox.SignWindow;
using Planet.View.Game.Toolbox.StatusEffectsWindow.Components;
using Planet.View.Game.Toolbox.StatusEffectsWindow;
using Planet.View.Game.Toolbox.SurvivalInventoryWindowView;
using Planet.View.Game.Toolbox;
using Planet.View.Game.Windows.Achievements;
using Planet.View.Game.Windows.FilterChatWindow;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using Planet.View.Game.Windows.ListWindows.PlayersListWindowView;
using Planet.View.Game.Windows.ListWindows.RentedChunksListWindow.ChunkListItem;
using Planet.View.Game.Windows.MapViewWindow;
using Planet.View.Game.Windows.RegionsMapWindowView;
using Planet.View.Game.Windows.RentedChunksListWindow;
using Planet.View.Game.Windows.TeleportToPlayerWindow;
using Planet.View.Game;
using Planet.View.GenderAgeSelection;
using Planet.View.MainMenu.ControlsHelpView;
using Planet.View.MainMenu.GDPRConsentWindow;
using Planet.View.MainMenu.MainMenuView;
using Planet.View.MainMenu.MapSelect.MapSelectListItem;
using Planet.View.MainMenu.OnlineHelpView;
using Planet.View.MainMenu.SinglePlayer;
using Planet.View.MainMenu.Singleplayer.SavedGameListItem;
using Planet.View.MainMenu.Tips;
using Planet.View.MainMenu.UpdateWindow;
using Planet.View.Map;
using Planet.View.OwnedRooms.List;
using Planet.View.OwnedRooms.Partial;
using Planet.View.OwnedRooms;
using Planet.View.ProgressBar;
using Planet.View.RentChunkView;
using Planet.View.SFX;
using Planet.View.SelectServer;
using Planet.View.Shared.AdsTools;
using Planet.View.Shared.Breadcrumbs;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.View.Shared.MapRegionItem;
using Planet.View.Shared.MiscStatsItem;
using Planet.View.Shared.OnScreenMessage;
using Planet.View.Shared.Options;
using Planet.View.Shared.Outline;
using Planet.View.Shared.PlayerIcon;
using Planet.View.Shared.RandomButton;
using Planet.View.Shared.SpinnerView;
using Planet.View.Shared.SpriteDisplayer;
using Planet.View.Shared.StatusEffectItem;
using Planet.View.Shared.ToolButton;
using Planet.View.Shared.TopNotification;
using Planet.View.Shared.Windows.ChatInputWindow;
using Planet.View.Shared.Windows.DailyBonus;
using Planet.View.Shared.Windows.DialogCheckboxWindow;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.Shared.Windows.InputWindow;
using Planet.View.Shared.Windows.MessageWindow;
using Planet.View.Shared.Windows.MultipleInputWindow;
using Planet.View.Shared.Windows.RateUsWindowView;
using Planet.View.Shared.Windows.ReportProblemView;
using Planet.View.Shared.Windows.ScreenshotWindow;
using Planet.View.Shared.Windows.SliderWindow;
using Planet.View.Shared.Windows.ThreeButtonDialogWindow;
using Planet.View.Shared.Windows.ThreeButtonsCheckboxDialogWindow;
using Planet.View.Store.BuySkinItemWindow;
using Planet.View.Store.BuyStoreItemWindow.BuyQuantitativeStoreItemWindow;
using Planet.View.Store.BuyStoreItemWindow;
using Planet.View.Store.RewardItem;
using Planet.View.Store.SkinList.SkinListDropDown.SkinListDropDownItem;
using Planet.View.Store.SkinList;
using Planet.View.Store;
using Planet.View.UIRootInheritor;
using Planet.View;
using UnityEngine;
using Zenject;
using Zenjector.Interface;
using Zenjector.Module;
using Zenjector;

namespace Planet.DI
{
    /// <summary>
    /// Registers the application's services, controllers and views: everything MainApplication
    /// and what it starts resolve. Singleplayer services are in SingleplayerInstaller.
    /// </summary>
    public partial class MainInstaller : Installer<MainInstaller>
    {
        /// <summary>
        /// AsSingle shares one instance per container, so a released controller is built anew on
        /// its next resolve; entities, pooled items and per-game objects are transient.
        /// </summary>
        public override void InstallBindings()
        {
            Container.Bind<ILicenseVerification>().To<DummyLicenseVerification>().AsSingle();

            // services
            Container.Bind<IOptionsService>().To<OptionsService>().AsSingle();
            Container.Bind<IWindowsService>().To<WindowsService>().AsSingle();
            Container.Bind<IConfigurationService>().To<ConfigurationService>().AsSingle();
            Container.Bind<IFirebaseNotificationService>().To<FirebaseNotificationService>().AsSingle();
            Container.Bind<IToolsService>().To<ToolsService>().AsSingle();
            Container.Bind<IProcessEventService>().To<ProcessEventService>().AsSingle();
            Container.Bind<IConnectionManager>().To<ConnectionManager>().AsSingle()
                .WithArguments(Constants.MaxReconnectAttemptsCount);
            Container.Bind<ILocalizationService>().To<LocalizationService>().AsSingle();
            Container.Bind<IConnectionService>().To<ConnectionService>().AsSingle();
            Container.Bind<ITopNotificationService>().To<TopNotificationService>().AsSingle();
            Container.Bind<ISkinService>().To<SkinService>().AsSingle();
            Container.Bind<IFacebookService>().To<FacebookService>().AsSingle();
            Container.Bind<IFriendshipService>().To<FriendshipService>().AsSingle();
            Container.Bind<IMediaShareService>().To<MediaShareService>().AsSingle();
            Container.Bind<IEntityPoolService>().To<EntityPoolService>().AsSingle();
            Container.Bind<IRayBoxCollisionService>().To<RayBoxCollisionService>().AsSingle();
            Container.Bind<IStoreService>().To<StoreService>().AsSingle();
            Container.Bind<IRentChunkService>().To<RentChunkService>().AsSingle();
            Container.Bind<IMailService>().To<MailService>().AsSingle();
            Container.Bind<INetworkServiceFactory>().To<NetworkServiceFactory>().AsSingle();
            Container.Bind<IRateService>().To<RateService>().AsSingle();
            Container.Bind<IScreenshotMakerService>().To<ScreenshotMakerService>().AsSingle();
            Container.Bind<IMapEntityPool>().To<MapEntityPool>().AsSingle();
            Container.Bind<IDroppableItemPool>().To<DroppableItemPool>().AsSingle();
            Container.Bind<ISplashEntityPool>().To<SplashEntityPool>().AsSingle();
            Container.Bind<IEnemyPool>().To<EnemyPool>().AsSingle();
            Container.Bind<IRewardService>().To<RewardService>().AsSingle();
            Container.Bind<IAudioService>().To<AudioService>().AsSingle();
            Container.Bind<ITeleportService>().To<TeleportService>().AsSingle();
            Container.Bind<IBlocksProcessService>().To<BlocksProcessService>().AsSingle();
            Container.Bind<IAudioListenerService>().To<AudioListenerService>().AsSingle();
            Container.Bind<IEntityInteractionService>().To<EntityInteractionService>().AsSingle();
            Container.Bind<IParticleGeneratorService>().To<ParticleGeneratorService>().AsSingle();
            Container.Bind<IAnimateTexturesService>().To<AnimateTexturesService>().AsSingle();
            Container.Bind<IPortalActivationService>().To<PortalActivationService>().AsSingle();
            Container.Bind<IAchievementService>().To<AchievementService>().AsSingle();
            Container.Bind<ITutorialServer>().To<TutorialServer>().AsSingle();
            Container.Bind<ITutorialService>().To<TutorialService>().AsSingle();
            Container.Bind<ISunLightService>().To<SunLightService>().AsSingle();
            Container.Bind<ILightCalculationService>().To<LightCalculationService>().AsSingle();
            Container.Bind<INetworkReader>().To<NetworkReader>().AsSingle();
            Container.Bind<INetworkWriter>().To<NetworkWriter>().AsSingle();
            Container.Bind<IInputServiceFactory>().To<InputServiceFactory>().AsSingle();
            Container.Bind<ITextureMapService>().To<TextureMapService>().AsSingle();
            Container.Bind<ISingleplayerChunkEventService>().To<SingleplayerChunkEventService>().AsSingle();
            Container.Bind<IChunkContentFactory>().To<ChunkContentFactory>().AsSingle();
            Container.Bind<IKeyboardInputService>().To<KeyboardInputService>().AsSingle();
            Container.Bind<IFingerInputService>().To<FingerInputService>().AsSingle();

            // ads
            Container.Bind<IAdsManager>().To<AdsManager>().AsSingle();

            // controllers
            Container.Bind<ISpinnerController>().To<SpinnerController>().AsSingle();
            Container.Bind<IThreadController>().To<ThreadController>().AsSingle();
            Container.Bind<IGDPRConsentWindowController>().To<GDPRConsentWindowController>().AsSingle();
            Container.Bind<IModalViewStack>().To<ModalViewStack>().AsSingle();
            Container.Bind<IViewControllerFactory>().To<ViewControllerFactory>().AsSingle();
            Container.Bind<IApplicationManager>().To<ApplicationManager>().AsSingle();
            Container.Bind<IAdsToolsController>().To<AdsToolsController>().AsSingle();
            Container.Bind<IDelayedStartLauncher>().To<DelayedStartLauncher>().AsTransient();
            Container.Bind<IBackgroundBlockController>().To<BackgroundBlockController>().AsSingle();
            Container.Bind<IBadReviewInputWindowController>().To<BadReviewInputWindowController>().AsSingle();
            Container.Bind<IChatInputWindowController>().To<ChatInputWindowController>().AsSingle();
            Container.Bind<ITipsController>().To<TipsController>().AsSingle();
            Container.Bind<IControlsHelpController>().To<ControlsHelpController>().AsSingle();
            Container.Bind<IDialogCheckboxWindowController>().To<DialogCheckboxWindowController>().AsSingle();
            Container.Bind<IDialogWindowController>().To<DialogWindowController>().AsSingle();
            Container.Bind<IDieWindowController>().To<DieWindowController>().AsSingle();
            Container.Bind<IFancyMessageWindowController>().To<FancyMessageWindowController>().AsSingle();
            Container.Bind<IFilterChatWindowController>().To<FilterChatWindowController>().AsSingle();
            Container.Bind<IFPSController>().To<FPSController>().AsSingle();
            Container.Bind<IFriendshipController>().To<FriendshipController>().AsSingle();
            Container.Bind<ITwoCheckboxDialogWindowController>().To<TwoCheckboxDialogWindowController>().AsSingle();
            Container.Bind<IGenderAgeSelectionWindowController>().To<GenderAgeSelectionWindowController>().AsSingle();
            Container.Bind<IGoodReviewDialogWindowController>().To<GoodReviewDialogWindowController>().AsSingle();
            Container.Bind<IInputWindowController>().To<InputWindowController>().AsSingle();
            Container.Bind<IMapWindowController>().To<MapWindowController>().AsSingle();
            Container.Bind<IMediaShareController>().To<MediaShareController>().AsSingle();
            Container.Bind<IMessageWindowController>().To<MessageWindowController>().AsSingle();
            Container.Bind<IMultipleInputWindowController>().To<MultipleInputWindowController>().AsSingle();
            Container.Bind<INicknameController>().To<NicknameController>().AsSingle();
            Container.Bind<IOnlineHelpController>().To<OnlineHelpController>().AsSingle();
            Container.Bind<IOwnedRoomsController>().To<OwnedRoomsController>().AsSingle();
            Container.Bind<IRateUsWindowController>().To<RateUsWindowController>().AsSingle();
            Container.Bind<IRentChunkWindowController>().To<RentChunkWindowController>().AsSingle();
            Container.Bind<IRentedChunksListWindowController>().To<RentedChunksListWindowController>().AsSingle();
            Container.Bind<IReportProblemWindowController>().To<ReportProblemWindowController>().AsSingle();
            Container.Bind<IScreenshotWindowController>().To<ScreenshotWindowController>().AsSingle();
            Container.Bind<ISkinListController>().To<SkinListController>().AsSingle();
            Container.Bind<ISliderWindowController>().To<SliderWindowController>().AsSingle();
            Container.Bind<IThreeButtonsCheckboxDialogWindowController>().To<ThreeButtonsCheckboxDialogWindowController>().AsSingle();
            Container.Bind<IThreeButtonsDialogWindowController>().To<ThreeButtonsDialogWindowController>().AsSingle();
            Container.Bind<ITTLController>().To<TTLController>().AsSingle();
            Container.Bind<IUpdateWindowController>().To<UpdateWindowController>().AsSingle();
            Container.Bind<IUserInfoWindowController>().To<UserInfoWindowController>().AsSingle();
            Container.Bind<IStoreController>().To<StoreController>().AsSingle();
            Container.Bind<IOptionsController>().To<OptionsController>().AsSingle();
            Container.Bind<IDailyBonusWindowController>().To<DailyBonusWindowController>().AsSingle();
            Container.Bind<IPingController>().To<PingController>().AsSingle();
            Container.Bind<IViewControllerManager>().To<ViewControllerManager>().AsSingle();
            Container.Bind<IProgressBarController>().To<ProgressBarController>().AsSingle();
            Container.Bind<IAccountController>().To<AccountController>().AsSingle();
            Container.Bind<IChunkletsController>().To<ChunkletsController>().AsSingle();
            Container.Bind<ICreateNewGameController>().To<CreateNewGameController>().AsSingle();
            Container.Bind<IAudioController>().To<AudioController>().AsSingle();
            Container.Bind<ITopNotificationDialogController>().To<TopNotificationDialogController>().AsSingle();
            Container.Bind<ITopNotificationController>().To<TopNotificationController>().AsSingle();
            Container.Bind<IMainMenuController>().To<MainMenuController>().AsSingle();
            // The one that runs the sunlight cycle on the world's clock (and the DisableNight option);
            // the base controller never enables it, so no night ever fell in a single-player world.
            Container.Bind<IEnvironmentController>().To<CreativeEnvironmentController>().AsSingle();
            Container.Bind<IPlayerController>().To<PlayerController>().AsSingle();
            Container.Bind<IBlockInteractionController>().To<BlockInteractionController>().AsSingle();
            Container.Bind<IBuySkinItemWindowController>().To<BuySkinItemWindowController>().AsSingle();
            Container.Bind<IBuyStoreItemWindowController>().To<BuyStoreItemWindowController>().AsSingle();
            Container.Bind<IBuyQuantitativeStoreItemWindowController>().To<BuyQuantitativeStoreItemWindowController>().AsSingle();
            Container.Bind<IMapController>().To<MapController>().AsSingle();
            Container.Bind<ISurvivalHUDController>().To<SurvivalHUDController>().AsSingle();
            Container.Bind<IDamageController>().To<DamageController>().AsSingle();
            Container.Bind<ICraftRecipesService>().To<CraftRecipesService>().AsSingle();
            Container.Bind<IEntityFactory>().To<EntityFactory>().AsSingle();
            Container.Bind<IBlockSfxController>().To<BlockSfxController>().AsSingle();
            Container.Bind<IDirectionArrowController>().To<DirectionArrowController>().AsSingle();
            Container.Bind<IPositionInfoController>().To<PositionInfoController>().AsSingle();
            Container.Bind<ITopButtonsController>().To<TopButtonsController>().AsSingle();
            Container.Bind<ISurvivalToolboxController>().To<SurvivalToolboxController>().AsSingle();
            Container.Bind<IChatMessagesWindowController>().To<ChatMessagesWindowController>().AsSingle();
            Container.Bind<ISystemMessagesWindowController>().To<SystemMessagesWindowController>().AsSingle();
            Container.Bind<IMiscStatsController>().To<MiscStatsController>().AsSingle();
            Container.Bind<IDebugPanelController>().To<DebugPanelController>().AsSingle();
            Container.Bind<IAbsorptionStatsController>().To<AbsorptionStatsController>().AsSingle();
            Container.Bind<ILivesStatsController>().To<LivesStatsController>().AsSingle();
            Container.Bind<IArmorStatsController>().To<ArmorStatsController>().AsSingle();
            Container.Bind<IOxygenStatsController>().To<OxygenStatsController>().AsSingle();
            Container.Bind<IGameMenuController>().To<GameMenuController>().AsSingle();
            Container.Bind<IHungerStatsController>().To<HungerStatsController>().AsSingle();
            Container.Bind<IStatusEffectsController>().To<StatusEffectsController>().AsSingle();
            Container.Bind<IRegionsMapWindowController>().To<RegionsMapWindowController>().AsSingle();
            Container.Bind<ISpriteDisplayerController>().To<SpriteDisplayerController>().AsSingle();
            Container.Bind<IAchievementsWindowController>().To<AchievementsWindowController>().AsSingle();
            Container.Bind<IAchievementDetailsWindowController>().To<AchievementDetailsWindowController>().AsSingle();
            Container.Bind<IFurnaceRecipesService>().To<FurnaceRecipesService>().AsSingle();
            Container.Bind<ICloudsController>().To<CloudsController>().AsSingle();
            Container.Bind<IMoonController>().To<MoonController>().AsSingle();
            Container.Bind<IStarsController>().To<StarsController>().AsSingle();
            Container.Bind<ISunController>().To<SunController>().AsSingle();
            Container.Bind<IWeatherController>().To<WeatherController>().AsSingle();
            Container.Bind<IHotbarController>().To<HotbarController>().AsSingle();
            Container.Bind<ISurvivalInventoryWindowController>().To<SurvivalInventoryWindowController>().AsSingle();
            Container.Bind<ICraftWindowController>().To<CraftWindowController>().AsSingle();
            Container.Bind<IRandomButtonController>().To<RandomButtonController>().AsSingle();
            Container.Bind<IArmorWindowController>().To<ArmorWindowController>().AsSingle();
            Container.Bind<IFurnaceWindowController>().To<FurnaceWindowController>().AsSingle();
            Container.Bind<IChestWindowController>().To<ChestWindowController>().AsSingle();
            Container.Bind<IBrewingWindowController>().To<BrewingWindowController>().AsSingle();
            Container.Bind<IStatusEffectsWindowController>().To<StatusEffectsWindowController>().AsSingle();
            Container.Bind<IPrivateChestWindowController>().To<PrivateChestWindowController>().AsSingle();
            Container.Bind<ISignWindowController>().To<SignWindowController>().AsSingle();
            Container.Bind<IDropperWindowController>().To<DropperWindowController>().AsSingle();
            Container.Bind<IDispenserWindowController>().To<DispenserWindowController>().AsSingle();
            Container.Bind<IPumpkinBlurController>().To<PumpkinBlurController>().AsSingle();
            Container.Bind<IBrewingRecipesService>().To<BrewingRecipesService>().AsSingle();
            Container.Bind<ICreativeHUDController>().To<CreativeHUDController>().AsSingle();
            Container.Bind<ITutorialHUDController>().To<TutorialHUDController>().AsSingle();
            Container.Bind<ICreativeToolboxController>().To<CreativeToolboxController>().AsSingle();
            Container.Bind<ITutorialToolboxController>().To<TutorialToolboxController>().AsSingle();
            Container.Bind<INotificationsController>().To<NotificationsController>().AsSingle();
            Container.Bind<IInventoryWindowController>().To<CreativeInventoryWindowController>().AsSingle();
            Container.Bind<ITutorialInventoryWindowController>().To<TutorialInventoryWindowController>().AsSingle();
            Container.Bind<ITutorialCraftWindowController>().To<TutorialCraftWindowController>().AsSingle();

            // application
            Container.Bind<IAverageFPS>().To<AverageFPS>().AsSingle();

            // tools
            Container.Bind<IDownloader>().To<Downloader>().AsTransient();
            Container.Bind<IFileInfoWrapper>().To<FileInfoWrapper>().AsSingle();
            Container.Bind<IApplicationStateManager>().To<ApplicationStateManager>().AsSingle();
            Container.Bind<ICoroutineExecutor>().To<CoroutineExecutor>().AsSingle();
            Container.Bind<IGameObjectPoolFactory>().To<GameObjectPoolFactory>().AsSingle();
            Container.Bind<ISkyCameraController>().To<SkyCameraController>().AsSingle();
            Container.Bind<IShaker>().To<Shaker>().AsSingle();
            Container.Bind<IFingerGesturesWrapper>().To<FingerGesturesWrapper>().AsSingle();

            // models
            Container.Bind<IAccount>().To<Account>().AsSingle();
            Container.Bind<Account>().ToSelf().AsSingle();
            Container.Bind<IMultipleInputWindowViewModel>().To<MultipleInputWindowViewModel>().AsSingle();
            Container.Bind<IFriendshipItemsListViewModel>().To<FriendshipItemsListViewModel>().AsSingle();
            Container.Bind<IFriendshipChatListViewModel>().To<FriendshipChatListViewModel>().AsSingle();
            Container.Bind<IItemStackFactory>().To<ItemStackFactory>().AsSingle();
            Container.Bind<IInitializableSetupProtocolSettings>().To<SetupProtocolSettings>().AsSingle();
            Container.Bind<IAtlasResources>().To<AtlasResources>().AsSingle();
            Container.Bind<IAudio>().To<Audio>().AsSingle();
            Container.Bind<IChunkletFactory>().To<ChunkletFactory>().AsSingle();
            Container.Bind<IChunkletGameObjectFactory>().To<ChunkletGameObjectFactory>().AsSingle();
            Container.Bind<IChunkletGameObject>().To<ChunkletGameObject>().AsTransient();
            Container.Bind<IStoreItemFactory>().To<StoreItemFactory>().AsSingle();
            Container.Bind<IRentChunkModel>().To<RentChunkModel>().AsSingle();
            Container.Bind<IWeatherSettings>().To<WeatherSettings>().AsSingle();
            Container.Bind<IItemSet>().To<ItemSet>().AsSingle();
            Container.Bind<IAtlasFactory>().To<AtlasFactory>().AsSingle();
            Container.Bind<IBiomeColorService>().To<BiomeColorService>().AsSingle();
            Container.Bind<IEnvironmentControllersFactory>().To<EnvironmentControllersFactory>().AsSingle();
            Container.Bind<IRender>().To<Render>().AsSingle();
            Container.Bind<IGuiAudio>().To<GuiAudio>().AsSingle();
            Container.Bind<IDefaultProductStoreItem>().To<DefaultProductStoreItem>().AsTransient();
            Container.Bind<IFakeInAppPurchaseStoreItem>().To<FakeInAppPurchaseStoreItem>().AsTransient();
            Container.Bind<IInAppPurchaseStoreItem>().To<InAppPurchaseStoreItem>().AsTransient();
            Container.Bind<IInventoryProductStoreItem>().To<InventoryProductStoreItem>().AsTransient();
            Container.Bind<IProductStoreItem>().To<ProductStoreItem>().AsTransient();
            Container.Bind<IRewardStoreItem>().To<RewardStoreItem>().AsTransient();
            Container.Bind<IBlockDataFactory>().To<BlockDataFactory>().AsSingle();
            Container.Bind<IItemFactory>().To<ItemFactory>().AsSingle();
            Container.Bind<IParticleFactory>().To<ParticleFactory>().AsSingle();
            // ParticleFactory's pools resolve one particle each time they run empty.
            Container.Bind<IBrewingStandParticle>().To<BrewingStandParticle>().AsTransient();
            Container.Bind<ICauldronParticle>().To<CauldronParticle>().AsTransient();
            Container.Bind<IExplosionCauldronParticle>().To<ExplosionCauldronParticle>().AsTransient();
            Container.Bind<IExplosionParticle>().To<ExplosionParticle>().AsTransient();
            Container.Bind<IFertilizerParticle>().To<FertilizerParticle>().AsTransient();
            Container.Bind<IFireBlockParticle>().To<FireBlockParticle>().AsTransient();
            Container.Bind<IFurnaceParticle>().To<FurnaceParticle>().AsTransient();
            Container.Bind<ILavaParticle>().To<LavaParticle>().AsTransient();
            Container.Bind<ILitRedstoneOreParticle>().To<LitRedstoneOreParticle>().AsTransient();
            Container.Bind<IPrivateChestParticle>().To<PrivateChestParticle>().AsTransient();
            Container.Bind<IRedstoneTorchParticle>().To<RedstoneTorchParticle>().AsTransient();
            Container.Bind<IRedstoneWireParticle>().To<RedstoneWireParticle>().AsTransient();
            Container.Bind<ISplashParticle>().To<SplashParticle>().AsTransient();
            Container.Bind<ITorchParticle>().To<TorchParticle>().AsTransient();
            Container.Bind<IRecipeFactory>().To<RecipeFactory>().AsSingle();
            Container.Bind<ISplashPotionAudio>().To<SplashPotionAudio>().AsSingle();
            Container.Bind<IMobHurtAudio>().To<MobHurtAudio>().AsSingle();
            Container.Bind<IPlayerAudio>().To<PlayerAudio>().AsSingle();
            Container.Bind<IMobAttackAudio>().To<MobAttackAudio>().AsSingle();
            Container.Bind<IMobIdleAudio>().To<MobIdleAudio>().AsSingle();
            Container.Bind<IMobSpecificAudio>().To<MobSpecificAudio>().AsSingle();
            Container.Bind<IMobDieAudio>().To<MobDieAudio>().AsSingle();
            Container.Bind<IMobScaredAudio>().To<MobScaredAudio>().AsSingle();
            Container.Bind<IWeatherAudio>().To<WeatherAudio>().AsSingle();
            Container.Bind<ISkeletonMob>().To<SkeletonMob>().AsTransient();
            Container.Bind<ITNTItem>().To<TNTItem>().AsTransient();
            Container.Bind<IBlockBuilder>().To<BlockBuilder>().AsSingle();
            Container.Bind<ISheepMob>().To<SheepMob>().AsTransient();
            Container.Bind<IOcelotMob>().To<OcelotMob>().AsTransient();
            Container.Bind<IPigletMob>().To<PigletMob>().AsTransient();
            Container.Bind<ICamelBabyMob>().To<CamelBabyMob>().AsTransient();
            Container.Bind<IZombiePigmanBabyMob>().To<ZombiePigmanBabyMob>().AsTransient();
            Container.Bind<IMagmaCubeMob>().To<MagmaCubeMob>().AsTransient();
            Container.Bind<IWitchMob>().To<WitchMob>().AsTransient();
            Container.Bind<IEndermanMob>().To<EndermanMob>().AsTransient();
            Container.Bind<ISpiderMob>().To<SpiderMob>().AsTransient();
            Container.Bind<IZombiePigmanMob>().To<ZombiePigmanMob>().AsTransient();
            Container.Bind<IRabbitChildMob>().To<RabbitChildMob>().AsTransient();
            Container.Bind<IRabbitMob>().To<RabbitMob>().AsTransient();
            Container.Bind<ICamelMob>().To<CamelMob>().AsTransient();
            Container.Bind<ILightningEntity>().To<LightningEntity>().AsTransient();
            Container.Bind<ISilverfishMob>().To<SilverfishMob>().AsTransient();
            Container.Bind<IArrowEntity>().To<ArrowEntity>().AsTransient();
            Container.Bind<IDroppableItem>().To<DroppableItem>().AsTransient();
            Container.Bind<IGoatMob>().To<GoatMob>().AsTransient();
            Container.Bind<IGhastMob>().To<GhastMob>().AsTransient();
            Container.Bind<IIronGolemMob>().To<IronGolemMob>().AsTransient();
            Container.Bind<IPigMob>().To<PigMob>().AsTransient();
            Container.Bind<ICowMob>().To<CowMob>().AsTransient();
            Container.Bind<IOcelotKittenMob>().To<OcelotKittenMob>().AsTransient();
            Container.Bind<IBlazeMob>().To<BlazeMob>().AsTransient();
            Container.Bind<ISlimeMob>().To<SlimeMob>().AsTransient();
            Container.Bind<IZombieMob>().To<ZombieMob>().AsTransient();
            Container.Bind<IChickenMob>().To<ChickenMob>().AsTransient();
            Container.Bind<IChickMob>().To<ChickMob>().AsTransient();
            Container.Bind<ILambMob>().To<LambMob>().AsTransient();
            Container.Bind<ICalfMob>().To<CalfMob>().AsTransient();
            Container.Bind<IProtoEventParser>().To<ProtoEventParser>().AsSingle();
            Container.Bind<IEnvironmentGameObjectFactory>().To<EnvironmentGameObjectFactory>().AsSingle();
            Container.Bind<IProtoEventFactory>().To<ProtoEventFactory>().AsSingle();
            Container.Bind<ICloudTextureGenerator>().To<CloudTextureGenerator>().AsSingle();
            Container.Bind<ITextureMeshCreator>().To<TextureMeshCreator>().AsSingle();
            Container.Bind<IMovingFireballComponent>().To<MovingFireballComponent>().AsSingle();
            Container.Bind<IMovingProjectileEntityComponent>().To<MovingProjectileEntityComponent>().AsSingle();
            Container.Bind<IMovingFishingHookComponent>().To<MovingFishingHookComponent>().AsSingle();
            Container.Bind<IBlockDecoratorSet>().To<BlockDecoratorSet>().AsSingle();
            Container.Bind<IMap>().To<Map>().AsSingle();
            Container.Bind<IBlockSet>().To<BlockSet>().AsSingle();
            Container.Bind<IChunkletBuilder>().To<ChunkletBuilder>().AsSingle();
            Container.Bind<IMeshDataFactory>().To<MeshDataFactory>().AsSingle();
            Container.Bind<IItemMeshBuilder>().To<ItemMeshBuilder>().AsSingle();
            Container.Bind<IBlockFactory>().To<BlockFactory>().AsSingle();
            Container.Bind<IBlockBuilderFactory>().To<BlockBuilderFactory>().AsSingle();
            Container.Bind<IPortalBuilder>().To<PortalBuilder>().AsSingle();
            Container.Bind<IPlayer>().To<Player>().AsSingle();
            Container.Bind<IEnemy>().To<Enemy>().AsTransient();
            Container.Bind<ISplashEntity>().To<SplashEntity>().AsTransient();
            Container.Bind<IZombieBabyMob>().To<ZombieBabyMob>().AsTransient();
            Container.Bind<IUnknownProjectileEntity>().To<UnknownProjectileEntity>().AsTransient();
            Container.Bind<IWolflingMob>().To<WolflingMob>().AsTransient();
            Container.Bind<IEggEntity>().To<EggEntity>().AsTransient();
            Container.Bind<ICreeperMob>().To<CreeperMob>().AsTransient();
            Container.Bind<IFishingHookEntity>().To<FishingHookEntity>().AsTransient();
            Container.Bind<IGoatlingMob>().To<GoatlingMob>().AsTransient();
            Container.Bind<IOstrichBabyMob>().To<OstrichBabyMob>().AsTransient();
            Container.Bind<ITraderEntity>().To<TraderEntity>().AsTransient();
            Container.Bind<IScorpionMob>().To<ScorpionMob>().AsTransient();
            Container.Bind<IFallingBlockEntity>().To<FallingBlockEntity>().AsTransient();
            Container.Bind<IOstrichMob>().To<OstrichMob>().AsTransient();
            Container.Bind<IUnknownMob>().To<UnknownMob>().AsTransient();
            Container.Bind<ISnowballEntity>().To<SnowballEntity>().AsTransient();
            Container.Bind<IFireballEntity>().To<FireballEntity>().AsTransient();
            Container.Bind<IWolfMob>().To<WolfMob>().AsTransient();

            // views
            Container.Bind<IBackgroundView>().To<BackgroundView>().AsSingle();
            Container.Bind<IScreenFader>().To<ScreenFader>().AsSingle();
            Container.Bind<ISpinnerView>().To<SpinnerView>().AsSingle();
            Container.Bind<IViewStack>().To<ViewStack>().AsSingle();
            Container.Bind<SelectServerView>().ToSelf().AsSingle();
            Container.Bind<IGDPRConsentWindowView>().To<GDPRConsentWindowView>().AsSingle();
            Container.Bind<ISpinner>().To<Spinner>().AsSingle();
            Container.Bind<IAdsToolsView>().To<AdsToolsView>().AsSingle();
            Container.Bind<IBackgroundBlockView>().To<BackgroundBlockView>().AsSingle();
            Container.Bind<IBadReviewInputWindowView>().To<BadReviewInputWindowView>().AsSingle();
            Container.Bind<IChatInputWindowView>().To<ChatInputWindowView>().AsSingle();
            Container.Bind<ITipsView>().To<TipsView>().AsSingle();
            Container.Bind<IControlsHelpView>().To<ControlsHelpView>().AsSingle();
            Container.Bind<IDialogCheckboxWindowView>().To<DialogCheckboxWindowView>().AsSingle();
            Container.Bind<IDialogWindowView>().To<DialogWindowView>().AsSingle();
            Container.Bind<IDieWindowView>().To<DieWindowView>().AsSingle();
            Container.Bind<IFancyMessageWindowView>().To<FancyMessageWindowView>().AsSingle();
            Container.Bind<IFilterChatWindowView>().To<FilterChatWindowView>().AsSingle();
            Container.Bind<IFPSView>().To<FPSView>().AsSingle();
            Container.Bind<IFriendshipView>().To<FriendshipView>().AsSingle();
            Container.Bind<ITwoCheckboxDialogWindowView>().To<TwoCheckboxDialogWindowView>().AsSingle();
            Container.Bind<IGenderAgeSelectionWindowView>().To<GenderAgeSelectionWindowView>().AsSingle();
            Container.Bind<IGoodReviewDialogWindowView>().To<GoodReviewDialogWindowView>().AsSingle();
            Container.Bind<IInputWindowView>().To<InputWindowView>().AsSingle();
            Container.Bind<IMapWindowView>().To<MapWindowView>().AsSingle();
            Container.Bind<IMediaShareView>().To<MediaShareView>().AsSingle();
            Container.Bind<IMessageWindowView>().To<MessageWindowView>().AsSingle();
            Container.Bind<IMultipleInputWindowView>().To<MultipleInputWindowView>().AsSingle();
            Container.Bind<IOnlineHelpView>().To<OnlineHelpView>().AsSingle();
            Container.Bind<IOwnedRoomsView>().To<OwnedRoomsView>().AsSingle();
            Container.Bind<IPlayersListWindowView>().To<PlayersListWindowView>().AsSingle();
            Container.Bind<IRateUsWindowView>().To<RateUsWindowView>().AsSingle();
            Container.Bind<IRentChunkWindowView>().To<RentChunkWindowView>().AsSingle();
            Container.Bind<IRentedChunksListWindowView>().To<RentedChunksListWindowView>().AsSingle();
            Container.Bind<IReportProblemView>().To<ReportProblemView>().AsSingle();
            Container.Bind<IScreenshotWindowView>().To<ScreenshotWindowView>().AsSingle();
            Container.Bind<ISingleplayerView>().To<SingleplayerView>().AsSingle();
            Container.Bind<ISkinListView>().To<SkinListView>().AsSingle();
            Container.Bind<ISkinItemFactory>().To<SkinItemFactory>().AsSingle();
            Container.Bind<ISliderWindowView>().To<SliderWindowView>().AsSingle();
            Container.Bind<IThreeButtonsCheckboxDialogWindowView>().To<ThreeButtonsCheckboxDialogWindowView>().AsSingle();
            Container.Bind<IThreeButtonsDialogWindowView>().To<ThreeButtonsDialogWindowView>().AsSingle();
            Container.Bind<ITTLView>().To<TTLView>().AsSingle();
            Container.Bind<IUpdateWindowView>().To<UpdateWindowView>().AsSingle();
            Container.Bind<IUserInfoWindowView>().To<UserInfoWindowView>().AsSingle();
            Container.Bind<IStoreView>().To<StoreView>().AsSingle();
            Container.Bind<IStoreItemViewFactory>().To<StoreItemViewFactory>().AsSingle();
            Container.Bind<IOptionsView>().To<OptionsView>().AsSingle();
            Container.Bind<IDailyBonusWindowView>().To<DailyBonusWindowView>().AsSingle();
            Container.Bind<IProgressBarView>().To<ProgressBarView>().AsSingle();
            Container.Bind<IFilterChatItem>().To<FilterChatItem>().AsTransient();
            Container.Bind<IFriendshipChatItemsList>().To<FriendshipChatItemsList>().AsSingle();
            Container.Bind<IFriendshipItemsList>().To<FriendshipItemsList>().AsSingle();
            Container.Bind<ISpawnZoneDropDownItem>().To<SpawnZoneDropDownItem>().AsTransient();
            Container.Bind<INicknameView>().To<NicknameView>().AsTransient();
            Container.Bind<IFriendsRoomsPartialView>().To<FriendsRoomsPartialView>().AsSingle();
            Container.Bind<ICreateOwnedRoomPartialView>().To<CreateOwnedRoomPartialView>().AsSingle();
            Container.Bind<IFindRoomsPartialView>().To<FindRoomsPartialView>().AsSingle();
            Container.Bind<IOwnMapsPartialView>().To<OwnMapsPartialView>().AsSingle();
            Container.Bind<IRecentRoomsPartialView>().To<RecentRoomsPartialView>().AsSingle();
            Container.Bind<ITemplateListItem>().To<TemplateListItem>().AsTransient();
            Container.Bind<IPlayersListItemsList>().To<PlayersListItemsList>().AsSingle();
            Container.Bind<IChunksListItemsList>().To<ChunksListItemsList>().AsSingle();
            Container.Bind<ISavedGameListItem>().To<SavedGameListItem>().AsTransient();
            Container.Bind<ICreateNewGameView>().To<CreateNewGameView>().AsSingle();
            Container.Bind<ISkinListDropDownItem>().To<SkinListDropDownItem>().AsTransient();
            Container.Bind<IRentChunkButtonTypeDropDownItem>().To<RentChunkButtonTypeDropDownItem>().AsTransient();
            Container.Bind<IToolMeshFactory>().To<ToolMeshFactory>().AsSingle();
            Container.Bind<IRewardStoreItemView>().To<RewardStoreItemView>().AsTransient();
            Container.Bind<Planet.View.Store.StoreItem.IStoreItemView>().To<Planet.View.Store.StoreItem.StoreItemView>().AsTransient();
            Container.Bind<Planet.View.Store.SkinList.SkinListItem.ISkinListItem>().To<Planet.View.Store.SkinList.SkinListItem.SkinListItem>().AsTransient();
            Container.Bind<IDailyBonusItem>().To<DailyBonusItem>().AsTransient();
            Container.Bind<ITopNotificationDialogView>().To<TopNotificationDialogView>().AsSingle();
            Container.Bind<ITopNotificationView>().To<TopNotificationView>().AsSingle();
            Container.Bind<IMainMenuView>().To<MainMenuView>().AsSingle();
            Container.Bind<IFriendshipChatItemFactory>().To<FriendshipChatItemFactory>().AsSingle();
            Container.Bind<IFriendshipListItemFactory>().To<FriendshipListItemFactory>().AsSingle();
            Container.Bind<IStringDropDownItem>().To<StringDropDownItem>().AsTransient();
            Container.Bind<INauseaStatusEffectView>().To<NauseaStatusEffectView>().AsSingle();
            Container.Bind<IEnemyView>().To<EnemyView>().AsTransient();
            Container.Bind<IIconListItemFactory>().To<IconListItemFactory>().AsSingle();
            Container.Bind<IChunkButton>().To<ChunkButton>().AsTransient();
            Container.Bind<IBlockInteractionView>().To<BlockInteractionView>().AsSingle();
            Container.Bind<IChunkListItemFactory>().To<ChunkListItemFactory>().AsSingle();
            Container.Bind<IBuySkinItemWindowView>().To<BuySkinItemWindowView>().AsSingle();
            Container.Bind<IBuyStoreItemWindowView>().To<BuyStoreItemWindowView>().AsSingle();
            Container.Bind<IBuyQuantitativeStoreItemWindowView>().To<BuyQuantitativeStoreItemWindowView>().AsSingle();
            Container.Bind<ISpawnZoneHighlighter>().To<SpawnZoneHighlighter>().AsSingle();
            Container.Bind<IHomePointGameObject>().To<HomePointGameObject>().AsSingle();
            Container.Bind<IDamageView>().To<DamageView>().AsSingle();
            Container.Bind<IMapSelectListItem>().To<MapSelectListItem>().AsTransient();
            Container.Bind<IArrowEntityView>().To<ArrowEntityView>().AsTransient();
            Container.Bind<IBlazeMobView>().To<BlazeMobView>().AsTransient();
            Container.Bind<ICalfMobView>().To<CalfMobView>().AsTransient();
            Container.Bind<ICamelBabyMobView>().To<CamelBabyMobView>().AsTransient();
            Container.Bind<ICamelMobView>().To<CamelMobView>().AsTransient();
            Container.Bind<IChickenMobView>().To<ChickenMobView>().AsTransient();
            Container.Bind<IChickMobView>().To<ChickMobView>().AsTransient();
            Container.Bind<ICowMobView>().To<CowMobView>().AsTransient();
            Container.Bind<ICreeperMobView>().To<CreeperMobView>().AsTransient();
            Container.Bind<IDroppableItemView>().To<DroppableItemView>().AsTransient();
            Container.Bind<IEggEntityView>().To<EggEntityView>().AsTransient();
            Container.Bind<ISpawnEggEntityView>().To<SpawnEggEntityView>().AsTransient();
            Container.Bind<IEndermanMobView>().To<EndermanMobView>().AsTransient();
            Container.Bind<IFallingBlockEntityView>().To<FallingBlockEntityView>().AsTransient();
            Container.Bind<IFireballEntityView>().To<FireballEntityView>().AsTransient();
            Container.Bind<IFishingHookEntityView>().To<FishingHookEntityView>().AsTransient();
            Container.Bind<IGhastMobView>().To<GhastMobView>().AsTransient();
            Container.Bind<IGoatlingMobView>().To<GoatlingMobView>().AsTransient();
            Container.Bind<IGoatMobView>().To<GoatMobView>().AsTransient();
            Container.Bind<IIronGolemMobView>().To<IronGolemMobView>().AsTransient();
            Container.Bind<ILambMobView>().To<LambMobView>().AsTransient();
            Container.Bind<ILightningEntityView>().To<LightningEntityView>().AsTransient();
            Container.Bind<IMagmaCubeMobView>().To<MagmaCubeMobView>().AsTransient();
            Container.Bind<IOcelotKittenMobView>().To<OcelotKittenMobView>().AsTransient();
            Container.Bind<IOcelotMobView>().To<OcelotMobView>().AsTransient();
            Container.Bind<IOstrichBabyMobView>().To<OstrichBabyMobView>().AsTransient();
            Container.Bind<IOstrichMobView>().To<OstrichMobView>().AsTransient();
            Container.Bind<IPigletMobView>().To<PigletMobView>().AsTransient();
            Container.Bind<IPigMobView>().To<PigMobView>().AsTransient();
            Container.Bind<IRabbitChildMobView>().To<RabbitChildMobView>().AsTransient();
            Container.Bind<IRabbitMobView>().To<RabbitMobView>().AsTransient();
            Container.Bind<IScorpionMobView>().To<ScorpionMobView>().AsTransient();
            Container.Bind<ISheepMobView>().To<SheepMobView>().AsTransient();
            Container.Bind<ISilverfishMobView>().To<SilverfishMobView>().AsTransient();
            Container.Bind<ISkeletonMobView>().To<SkeletonMobView>().AsTransient();
            Container.Bind<ISlimeMobView>().To<SlimeMobView>().AsTransient();
            Container.Bind<ISnowballEntityView>().To<SnowballEntityView>().AsTransient();
            Container.Bind<ISpiderMobView>().To<SpiderMobView>().AsTransient();
            Container.Bind<ISplashEntityView>().To<SplashEntityView>().AsTransient();
            Container.Bind<ITNTItemView>().To<TNTItemView>().AsTransient();
            Container.Bind<ITraderEntityView>().To<TraderEntityView>().AsTransient();
            Container.Bind<IUnknownMobView>().To<UnknownMobView>().AsTransient();
            Container.Bind<IUnknownProjectileEntityView>().To<UnknownProjectileEntityView>().AsTransient();
            Container.Bind<IWitchMobView>().To<WitchMobView>().AsTransient();
            Container.Bind<IWolflingMobView>().To<WolflingMobView>().AsTransient();
            Container.Bind<IWolfMobView>().To<WolfMobView>().AsTransient();
            Container.Bind<IZombieBabyMobView>().To<ZombieBabyMobView>().AsTransient();
            Container.Bind<IZombieMobView>().To<ZombieMobView>().AsTransient();
            Container.Bind<IZombiePigmanBabyMobView>().To<ZombiePigmanBabyMobView>().AsTransient();
            Container.Bind<IZombiePigmanMobView>().To<ZombiePigmanMobView>().AsTransient();
            Container.Bind<IPlayerBody>().To<GamePlayerBody>().AsTransient();
            Container.Bind<EnemyMovementInterpolator>().ToSelf().AsTransient();
            Container.Bind<IEntityMovementInterpolator>().To<EntityMovementInterpolator>().AsTransient();
            Container.Bind<ICubeCursor>().To<CubeCursor>().AsSingle();
            Container.Bind<IBlockCrashSfxView>().To<BlockCrashSfxView>().AsSingle();
            Container.Bind<IBlockHitSfxView>().To<BlockHitSfxView>().AsSingle();
            Container.Bind<IToolIcon>().To<ToolIcon>().AsSingle();
            Container.Bind<IDirectionArrowView>().To<DirectionArrowView>().AsSingle();
            Container.Bind<IPositionInfoView>().To<PositionInfoView>().AsSingle();
            Container.Bind<ITopButtonsView>().To<TopButtonsView>().AsSingle();
            Container.Bind<IToolboxView>().To<ToolboxView>().AsSingle();
            Container.Bind<IChatMessagesWindowView>().To<ChatMessagesWindowView>().AsSingle();
            Container.Bind<ISystemMessagesWindowView>().To<SystemMessagesWindowView>().AsSingle();
            Container.Bind<IJoystick>().To<Joystick>().AsSingle();
            Container.Bind<IMiscStatsView>().To<MiscStatsView>().AsSingle();
            Container.Bind<IDebugPanelView>().To<DebugPanelView>().AsSingle();
            Container.Bind<IAbsorptionStatsView>().To<AbsorptionStatsView>().AsSingle();
            Container.Bind<ILivesStatsView>().To<LivesStatsView>().AsSingle();
            Container.Bind<IArmorStatsView>().To<ArmorStatsView>().AsSingle();
            Container.Bind<IOxygenStatsView>().To<OxygenStatsView>().AsSingle();
            Container.Bind<IGameMenuView>().To<GameMenuView>().AsSingle();
            Container.Bind<IHungerStatsView>().To<HungerStatsView>().AsSingle();
            Container.Bind<IStatusEffectsView>().To<StatusEffectsView>().AsSingle();
            Container.Bind<IRegionsMapWindowView>().To<RegionsMapWindowView>().AsSingle();
            Container.Bind<ISpriteDisplayerView>().To<SpriteDisplayerView>().AsSingle();
            Container.Bind<IAchievementsWindowView>().To<AchievementsWindowView>().AsSingle();
            Container.Bind<IAchievementDetailsWindowView>().To<AchievementDetailsWindowView>().AsSingle();
            Container.Bind<IMoonGameObject>().To<MoonGameObject>().AsSingle();
            Container.Bind<ISunGameObject>().To<SunGameObject>().AsSingle();
            Container.Bind<IWeatherView>().To<WeatherView>().AsSingle();
            Container.Bind<IPlayerEntity>().To<PlayerEntity>().AsSingle();
            Container.Bind<IPlayerMoveComponent>().To<PlayerMoveComponent>().AsSingle();
            Container.Bind<IPlayerHand>().To<PlayerHand>().AsSingle();
            Container.Bind<IPlayerIcon>().To<PlayerIcon>().AsTransient();
            Container.Bind<ISpecifyToolIcon>().To<SpecifyToolIcon>().AsSingle();
            Container.Bind<IChatButtonTypeDropDownItem>().To<ChatButtonTypeDropDownItem>().AsTransient();
            Container.Bind<IHotbarView>().To<HotbarView>().AsSingle();
            Container.Bind<ISurvivalInventoryWindowView>().To<SurvivalInventoryWindowView>().AsSingle();
            Container.Bind<ICraftWindowView>().To<CraftWindowView>().AsSingle();
            Container.Bind<IToolButtonFactory>().To<ToolButtonFactory>().AsSingle();
            Container.Bind<IMiscStatsItem>().To<MiscStatsItem>().AsTransient();
            Container.Bind<IStatusEffectItem>().To<StatusEffectItem>().AsTransient();
            Container.Bind<IAchievementGroupListItem>().To<AchievementGroupListItem>().AsTransient();
            Container.Bind<IAchievementListItem>().To<AchievementListItem>().AsTransient();
            Container.Bind<IRandomButtonView>().To<RandomButtonView>().AsSingle();
            Container.Bind<ICloudGameObject>().To<CloudGameObject>().AsSingle();
            Container.Bind<IStarGameObject>().To<StarGameObject>().AsSingle();
            Container.Bind<IWaterPush>().To<WaterPush>().AsSingle();
            Container.Bind<IPlayerDeath>().To<PlayerDeath>().AsSingle();
            Container.Bind<IEatingSfxView>().To<EatingSfxView>().AsSingle();
            Container.Bind<ICraftListItemFactory>().To<CraftListItemFactory>().AsSingle();
            Container.Bind<Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem.ICraftListItem>().To<Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem.CraftListItem>().AsTransient();
            Container.Bind<Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem.ICategoryCraftListItem>().To<Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem.CategoryCraftListItem>().AsTransient();
            Container.Bind<Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem.ICraftListSubItem>().To<Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem.CraftListSubItem>().AsTransient();
            Container.Bind<IArmorWindowView>().To<ArmorWindowView>().AsSingle();
            Container.Bind<IFurnaceWindowView>().To<FurnaceWindowView>().AsSingle();
            Container.Bind<IChestWindowView>().To<ChestWindowView>().AsSingle();
            Container.Bind<IBrewingWindowView>().To<BrewingWindowView>().AsSingle();
            Container.Bind<IStatusEffectsWindowView>().To<StatusEffectsWindowView>().AsSingle();
            Container.Bind<IPrivateChestWindowView>().To<PrivateChestWindowView>().AsSingle();
            Container.Bind<ISignWindowView>().To<SignWindowView>().AsSingle();
            Container.Bind<IDropperWindowView>().To<DropperWindowView>().AsSingle();
            Container.Bind<IDispenserWindowView>().To<DispenserWindowView>().AsSingle();
            Container.Bind<IOnScreenMessage>().To<OnScreenMessage>().AsTransient();
            Container.Bind<IMapRegionItem>().To<MapRegionItem>().AsTransient();
            Container.Bind<IStatusEffectsListItem>().To<StatusEffectsListItem>().AsTransient();
            Container.Bind<IPumpkinBlurView>().To<PumpkinBlurView>().AsSingle();
            Container.Bind<IAnimatedIconContainer>().To<AnimatedIconContainer>().AsTransient();
            Container.Bind<INotificationsView>().To<NotificationsView>().AsSingle();
            Container.Bind<IInventoryWindowView>().To<InventoryWindowView>().AsSingle();
            Container.Bind<ITutorialCraftWindowView>().To<TutorialCraftWindowView>().AsSingle();
            Container.Bind<IOutlineView>().To<OutlineView>().AsTransient();

            // A game's controllers and views share its input service and controls: the game
            // process controller resolved under its game type's name picks them.
            BindPerGameType<IUserInputService, SurvivalUserInputService, CreativeUserInputService, TutorialUserInputService>();
            BindPerGameType<IControlsView, SurvivalTouchControlsView, CreativeTouchControlsView, SurvivalTouchControlsView>();
            Container.Bind<IPlayerCameraView>().To<FPCameraView>().AsTransient().When(c => c.ObjectType == typeof(FPPlayerView));
            Container.Bind<IPlayerCameraView>().To<TPCameraView>().AsTransient().When(c => c.ObjectType == typeof(TPPlayerView));
            Container.Bind<IAnimationView>().To<FpAnimationView>().AsTransient().When(c => c.ObjectType == typeof(FPPlayerView));
            Container.Bind<IAnimationView>().To<TpAnimationView>().AsTransient().When(c => c.ObjectType == typeof(TPPlayerView));

            // Ids are the names of the enum members the factories pass to Create(name) and
            // ResolveId, so a lookup must build the same string.
            Container.Bind<IGameProcessController>().WithId(GameType.Survival.ToString())
                .To<SurvivalGameProcessController>().AsTransient();
            Container.Bind<IGameProcessController>().WithId(GameType.Creative.ToString())
                .To<CreativeGameProcessController>().AsTransient();
            Container.Bind<IGameProcessController>().WithId(GameType.Tutorial.ToString())
                .To<TutorialGameProcessController>().AsTransient();
            Container.Bind<IGameProcessController>().WithId(GameType.SingleplayerSurvival.ToString())
                .To<SurvivalGameProcessController>().AsTransient();
            Container.Bind<IGameProcessController>().WithId(GameType.SingleplayerCreative.ToString())
                .To<CreativeGameProcessController>().AsTransient();

            // CreateOrDefault falls back to the binding without an id.
            Container.Bind<IGPCModule>().To<GPCModule>().AsTransient();
            Container.Bind<IGPCModule>().WithId(GameType.Tutorial.ToString()).To<TutorialGPCModule>().AsTransient();
            Container.Bind<IGPCModule>().WithId(GameType.SingleplayerSurvival.ToString()).To<LocalGPCModule>().AsTransient();
            Container.Bind<IGPCModule>().WithId(GameType.SingleplayerCreative.ToString()).To<LocalGPCModule>().AsTransient();
            Container.Bind<IHUDModule>().To<HUDModule>().AsTransient();
            Container.Bind<IHUDModule>().WithId(GameMode.Singleplayer.ToString()).To<SingleplayerHUDModule>().AsTransient();

            Container.Bind<IPlayerInventoryController>().WithId(GameType.Survival.ToString())
                .To<SurvivalInventoryController>().AsTransient();
            Container.Bind<IPlayerInventoryController>().WithId(GameType.Creative.ToString())
                .To<CreativeInventoryController>().AsTransient().WithArguments(44f);
            Container.Bind<IPlayerInventoryController>().WithId(GameType.Tutorial.ToString())
                .To<TutorialInventoryController>().AsTransient();
            Container.Bind<IPlayerInventoryController>().WithId(GameType.SingleplayerSurvival.ToString())
                .To<SurvivalInventoryController>().AsTransient();
            Container.Bind<IPlayerInventoryController>().WithId(GameType.SingleplayerCreative.ToString())
                .To<CreativeInventoryController>().AsTransient().WithArguments(44f);

            Container.Bind<ITouchInputController>().WithId(GameType.Survival.ToString())
                .To<SurvivalTouchInputController>().AsTransient();
            Container.Bind<ITouchInputController>().WithId(GameType.Creative.ToString())
                .To<CreativeTouchInputController>().AsTransient();
            Container.Bind<ITouchInputController>().WithId(GameType.Tutorial.ToString())
                .To<TutorialTouchInputController>().AsTransient();

            Container.Bind<IPlayersListWindowController>().WithId(GameType.Survival.ToString())
                .To<SurvivalPlayersListWindowController>().AsSingle();
            Container.Bind<IPlayersListWindowController>().WithId(GameType.Tutorial.ToString())
                .To<SurvivalPlayersListWindowController>().AsSingle();
            Container.Bind<IPlayersListWindowController>().WithId(GameType.Creative.ToString())
                .To<PlayersListWindowController>().AsSingle();

            Container.Bind<IPlayerView>().WithId(PlayerViewMode.FirstPersonMode.ToString()).To<FPPlayerView>().AsTransient();
            Container.Bind<IPlayerView>().WithId(PlayerViewMode.ThirdPersonMode.ToString()).To<TPPlayerView>().AsTransient();

            // Online play's own; SingleplayerInstaller's conditional bindings of these two win in a
            // singleplayer game's resolve chain.
            Container.Bind<IProcessActionService>().To<ProcessActionService>().AsSingle();
            Container.Bind<IChunkContentProvider>().To<ChunkContentProvider>().AsSingle();
            // The singleplayer time controller and coordinates offset service are bound in
            // SingleplayerInstaller.
            Container.Bind<ITimeController>().WithId(GameMode.Multiplayer.ToString())
                .To<MultiplayerTimeController>().AsTransient();
            Container.Bind<ICoordinatesOffsetService>().WithId(GameMode.Multiplayer.ToString())
                .To<CoordinatesOffsetService>().AsSingle();
            Container.Bind<ISetupProtocolSettingsUpdater>().WithId(GameMode.Multiplayer.ToString())
                .To<SetupProtocolSettingsUpdater>().AsSingle();
            Container.Bind<ISetupProtocolSettingsUpdater>().WithId(GameMode.Singleplayer.ToString())
                .To<SingleplayerSetupProtocolSettingsUpdater>().AsSingle();

            Container.Bind<INetworkService>().WithId(ConnectionType.Tcp.ToString()).To<TCPNetworkService>().AsTransient()
                .WithArguments(Constants.ConnectTimeout, Constants.ReceiveTimeout, Constants.SendTimeout);
            Container.Bind<INetworkService>().WithId(ConnectionType.Udt.ToString()).To<UDTNetworkService>().AsTransient()
                .WithArguments(Constants.ConnectTimeout, Constants.ReceiveTimeout, Constants.SendTimeout);

            // Pooled and listed items: one object per item shown.
            Container.Bind<ITextMeshGameObjectFactory>().To<TextMeshGameObjectFactory>().AsSingle();
            Container.Bind<ITextMeshGameObject>().To<TextMeshGameObject>().AsTransient();
            Container.Bind<IChunkletColliderFactory>().To<ChunkletColliderFactory>().AsSingle();
            Container.Bind<IChunkletColliderGameObject>().To<ChunkletColliderGameObject>().AsTransient();
            Container.Bind<IChunkContent>().To<ChunkContent>().AsTransient();
            Container.Bind<IFriendshipChatItem>().To<FriendshipChatItem>().AsTransient();
            Container.Bind<IFriendshipListItem>().To<FriendshipListItem>().AsTransient();
            Container.Bind<IOwnedRoomsListItem>().To<OwnedRoomsListItem>().AsTransient();
            Container.Bind<IOwnedRoomsExtendedListItem>().To<OwnedRoomsExtendedListItem>().AsTransient();
            Container.Bind<IChunkListItem>().To<ChunkListItem>().AsTransient();
            Container.Bind<IIconListItem>().To<IconListItem>().AsTransient();
            Container.Bind<IIconToolButton>().To<IconToolButton>().AsTransient();
            Container.Bind<IToolButton>().To<ToolButton>().AsTransient();
            Container.Bind<IOwnedRoomsItemsListViewModel>().To<OwnedRoomsItemsListViewModel>().AsTransient();
            Container.Bind<IListItemFactory<IChunkListItem>>().To<ChunkListItemFactory>().AsTransient();
            Container.Bind<IListItemFactory<IFriendshipChatItem>>().To<FriendshipChatItemFactory>().AsTransient();
            Container.Bind<IListItemFactory<IFriendshipListItem>>().To<FriendshipListItemFactory>().AsTransient();
            Container.Bind<IListItemFactory<IIconListItem>>().To<IconListItemFactory>().AsTransient();
            Container.Bind<IListItemFactory<IOwnedRoomsListItem>>().To<OwnedRoomsListItemsFactory>().AsTransient();
            Container.Bind<IListItemFactory<IOwnedRoomsExtendedListItem>>().To<OwnMapsListItemsFactory>().AsTransient();
            Container.Bind<IHandBuilder>().To<HandBuilder>().AsSingle();
            Container.Bind<IViewModelFactory>().To<ViewModelFactory>().AsSingle();
            // The player's one inventory: its inventory controller, the inventory window and the
            // tutorial's server work on the same; the creative one lists every item, and the creative
            // inventory window shows that same one.
            Container.Bind<IInventoryPlayer>().To<InventoryPlayer>().AsSingle();
            Container.Bind<IInventoryPlayer>().To<InventoryCreative>().AsSingle()
                .When(c => c.ObjectType == typeof(CreativeInventoryController) || c.ObjectType == typeof(CreativeInventoryWindowController));
            // The single-player server's player holds an inventory of its own, as the online server does.
            Container.Bind<IGenericFactory<IPlayerInventoryController>>().To<ServerInventoryControllers>().AsTransient()
                .When(c => c.ObjectType == typeof(SingleplayerInventory));

            // Taken as a list: every generator is built.
            Container.Bind<IBiomeColorGen>().To<DefaultBiomeColorGen>().AsSingle();
            Container.Bind<IBiomeColorGen>().To<SwamplandBiomeColorGen>().AsSingle();
            Container.Bind<IShadowView>().To<BlobShadowView>().AsSingle();
            // Entity views with no blob shadow projector of their own (TNT, projectiles, falling blocks,
            // lightning, traders, other players) draw no shadow.
            Container.Bind<IShadowView>().To<NoShadowView>().AsSingle()
                .When(c => c.ObjectType == typeof(TNTItemView) || typeof(ProjectileEntityView).IsAssignableFrom(c.ObjectType) ||
                           c.ObjectType == typeof(EnemyView) ||
                           c.ObjectType == typeof(FallingBlockEntityView) || c.ObjectType == typeof(LightningEntityView) ||
                           c.ObjectType == typeof(TraderEntityView));

            Container.Bind(typeof(IPoolableFactory<>)).To(typeof(PoolableFactory<>)).AsTransient();
            Container.Bind(typeof(IOwnedRoomsItemsList<>)).To(typeof(OwnedRoomsItemsList<>)).AsTransient();
            Container.Bind(typeof(ICollisionEntityService<>)).To(typeof(CollisionEntityService<>)).AsSingle();
            Container.Bind(typeof(IBreadcrumbsComponent<>)).To(typeof(BreadcrumbsComponent<>)).AsTransient();

            // The root of the interface is the scene's own UIRoot object, not a new one.
            Container.Bind<IUIRootInheritor>()
                .FromMethod(_ => GameObject.Find("UIRoot").GetComponent<UIRootInheritor>())
                .AsSingle();
            Container.Bind<IOptions>().To<Options>().AsSingle();
            Container.Bind<IEditableOptions>().To<Options>().AsSingle();
            // NGUI fonts and atlases are injectable only into targets marked [Resource], like the
            // engine's assets in UnityInstaller.
            Container.Bind<UIFont>().ToProvider<UIFont, ResourceProvider<UIFont>>().AsTransient().WhenTargetHas(typeof(Resource));
            Container.Bind<UIAtlas>().ToProvider<UIAtlas, ResourceProvider<UIAtlas>>().AsTransient().WhenTargetHas(typeof(Resource));
        }

        /// <summary>
        /// The single-player server's inventory controllers. The survival one holds an inventory of
        /// its own, which the server's inventory events keep in step with the player's one, as online:
        /// with the player's, its own selected slot (set by the hand actions) swapped the hotbar the
        /// game shows. The creative one lists the creative inventory, as the game's does.
        /// </summary>
        private sealed class ServerInventoryControllers : GenericFactory<IPlayerInventoryController>, IGenericFactory<IPlayerInventoryController>
        {
            public ServerInventoryControllers(DiContainer container) : base(container)
            {
            }

            IPlayerInventoryController IGenericFactory<IPlayerInventoryController>.Create(string name)
            {
                return name == GameType.SingleplayerSurvival.ToString() ? new SurvivalInventoryController(new InventoryPlayer()) : Create(name);
            }
        }

        private void BindPerGameType<TContract, TSurvival, TCreative, TTutorial>()
            where TSurvival : TContract where TCreative : TContract where TTutorial : TContract
        {
            Container.Bind<TContract>().To<TSurvival>().AsCached().WhenAnyParentNamed(GameType.Survival.ToString());
            Container.Bind<TContract>().To<TSurvival>().AsCached().WhenAnyParentNamed(GameType.SingleplayerSurvival.ToString());
            Container.Bind<TContract>().To<TCreative>().AsCached().WhenAnyParentNamed(GameType.Creative.ToString());
            Container.Bind<TContract>().To<TCreative>().AsCached().WhenAnyParentNamed(GameType.SingleplayerCreative.ToString());
            Container.Bind<TContract>().To<TTutorial>().AsCached().WhenAnyParentNamed(GameType.Tutorial.ToString());
        }
    }
}
