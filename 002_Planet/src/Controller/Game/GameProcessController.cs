using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Crosstales.BWF;
using Crosstales.BWF.Model;
using DG.Tweening;
using I2.Loc;
using protocol;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Controller.Map;
using Planet.Controller.Network;
using Planet.Enums;
using Planet.Enums.Environment;
using Planet.Enums.Store;
using Planet.Enums.View;
using Planet.Enums.Thread;
using Planet.Model;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Model.View.Friendship;
using Planet.Scripts.Enums.View;
using Planet.Service.Audio;
using Planet.Service.EntityPool;
using Planet.Service.Map;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.ParticleGenerator;
using Planet.Service.Rewards;
using Planet.Service.Tools;
using Planet.Service.UserInput;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.Service.ModalWindowsService;
using Planet.View;
using Planet.View.Entity;
using Planet.View.Game.HUD.MediaShare;
using Planet.Model.Atlas;
using Planet.View.Shared.ToolButton;
using Planet.Service.TopNotification;
using Planet.Service.Friendship;
using Planet.Service.MediaShare;
using Planet.Service.Facebook;
using Planet.Controller.Game.HUD;
using Planet.Controller.Game.Module;
using Planet.Controller.Shared.Spinner;
using Planet.Controller.ProgressBar;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenject;
using Planet.Ads;
using Planet.Controller.Game.Survival;
using Planet.Service.Survival;
using Planet.Model.Options;

namespace Planet.Controller.Game
{
	public abstract class GameProcessController : IGameProcessController, IReleasable
	{
		private readonly IAdsManager _adsManager;
		private readonly IAtlasResources _atlasResources;
		private readonly IAudioController _audioController;
		private readonly IAudioListenerService _audioListenerService;
		private readonly LazyInject<IAverageFPS> _averageFps;
		private readonly IGenericFactory<IDirectionArrowController> _directionArrowControllerFactory;
		private readonly IFacebookService _facebookService;
		private readonly IGenericFactory<IGPCModule> _gpcModuleFactory;
		private readonly IMediaShareService _mediaShareService;
		private readonly IModalViewStack _modalViewStack;
		private readonly IPingController _pingController;
		private readonly IRewardService _rewardService;
		private readonly ITextMeshGameObjectFactory _textMeshGameObjectFactory;
		private readonly IViewStack _viewStack;
		protected readonly IAccount Account;
		protected readonly IDelayedStartLauncher DelayedStartLauncher;
		protected readonly IFriendshipService FriendshipService;
		protected readonly IMap Map;
		protected readonly IMapController MapController;
		protected readonly IOptionsService OptionsService;
		protected readonly IProcessEventService ProcessEventService;
		protected readonly IProgressBarController ProgressBarController;
		protected readonly ISpinnerController SpinnerController;
		protected readonly IThreadController ThreadController;
		protected readonly IToolsService ToolsService;
		protected readonly ITopNotificationService TopNotificationService;
		protected readonly IUserInputService UserInputService;
		protected readonly IWindowsService WindowsService;
		private bool _allChunksLoaded;
		private bool _allInitialChunksLoaded;
		private IAnimateTexturesService _animateTexturesService;
		private IBlocksProcessService _blocksProcessService;
		private IDirectionArrowController _directionArrowController;
		private GameType? _gameType;
		private bool _isAdsClosed;
		private int _originalChunkletLookRadius;
		private pPlayer _pMyPlayer;
		private bool _processingDigStop;
		private bool _released;
		private UserInfo _userBeingInvitedToPlay;
		private bool _waitForAdsClosed;
		private bool _waitForAdsShown;
		protected IBlockInteractionController BlockInteractionController;
		protected IEntityInteractionService EntityInteractionService;
		protected IEnvironmentController EnvironmentController;
		protected bool IgnoreTimeLimit;
		protected IItemStackFactory ItemStackFactory;
		protected Action LastTeleportAction;
		protected Vector3i? OpenedSignPosition;
		protected IParticleGeneratorService ParticleGeneratorService;
		protected IPlayerController PlayerController;
		protected IProcessActionService ProcessActionService;
		protected ITeleportService TeleportService;

		protected abstract void ShowSpawnZoneRestrictionMessage();

		protected IDirectionArrowController DirectionArrowController
		{
			get { return _directionArrowController ?? (_directionArrowController = _directionArrowControllerFactory.Create()); }
		}

		protected bool DirectionArrowIsShown
		{
			get { return _directionArrowController != null && _directionArrowController.View.IsShown; }
		}

		protected IEntityPoolService EntityPoolService { get; private set; }

		protected GameType GameType
		{
			get
			{
				if (_gameType.HasValue)
				{
					return _gameType.Value;
				}

				SLogger.LogError("Accessing GPC.GameType before setting it");
				return GameType.Creative;
			}
			private set
			{
				if (_gameType.HasValue)
				{
					SLogger.LogError("You can't reinitialize GameType");
					return;
				}

				_gameType = value;
			}
		}

		protected IGPCModule GPCModule { get; private set; }

		protected IHUDController HUDController { get; private set; }

		protected bool IsNotInitialChunksLoadedAdsClosed
		{
			get { return !_allInitialChunksLoaded || _waitForAdsClosed && !_isAdsClosed; }
		}

		protected virtual bool IsPossibleToTeleportToFriend
		{
			get { return true; }
		}

		protected virtual bool SpawnZoneHighlightingEnabled
		{
			get { return ToolsService.SetupProtocolSettings.SpawnZoneVisualBorderEnabled; }
		}

		protected virtual bool SubscribeNeeded
		{
			get { return true; }
		}

		protected long TeleportToFriendId { get; set; }

		protected GameProcessController(IProcessEventService processEventService,
			IProcessActionService processActionService,
			IEntityPoolService entityPoolService,
			IEnvironmentController environmentController,
			IMapController mapController,
			IProgressBarController progressBarController,
			IUserInputService userInputService,
			IToolsService toolsService,
			IBlockInteractionController blockInteractionController,
			ITeleportService teleportService,
			IPlayerController playerController,
			IHUDController hudController,
			IWindowsService windowsService,
			IOptionsService optionsService,
			IBlocksProcessService blocksProcessService,
			IMap map,
			IAccount account,
			IAudioListenerService audioListenerService,
			IModalViewStack modalViewStack,
			IViewStack viewStack,
			ISpinnerController spinnerController,
			IThreadController threadController,
			IMediaShareService mediaShareService,
			IFacebookService facebookService,
			IItemStackFactory itemStackFactory,
			IParticleGeneratorService particleGeneratorService,
			IAtlasResources atlasResources,
			IAnimateTexturesService animateTexturesService,
			IGenericFactory<IDirectionArrowController> directionArrowControllerFactory,
			IDelayedStartLauncher delayedStartLauncher,
			IAudioController audioController,
			LazyInject<IAverageFPS> averageFps,
			IAdsManager adsManager,
			ITopNotificationService topNotificationService,
			IRewardService rewardService,
			IFriendshipService friendshipService,
			IEntityInteractionService entityInteractionService,
			IGenericFactory<IGPCModule> gpcModuleFactory,
			ITextMeshGameObjectFactory textMeshGameObjectFactory,
			IPingController pingController)
		{
			FriendshipService = friendshipService;
			_averageFps = averageFps;
			_animateTexturesService = animateTexturesService;
			EntityPoolService = entityPoolService;
			_directionArrowControllerFactory = directionArrowControllerFactory;
			DelayedStartLauncher = delayedStartLauncher;
			_audioController = audioController;
			MapController = mapController;
			HUDController = hudController;
			WindowsService = windowsService;
			ProgressBarController = progressBarController;
			ProcessActionService = processActionService;
			ProcessEventService = processEventService;
			EnvironmentController = environmentController;
			TeleportService = teleportService;
			OptionsService = optionsService;
			_blocksProcessService = blocksProcessService;
			BlockInteractionController = blockInteractionController;
			ToolsService = toolsService;
			Map = map;
			Account = account;
			PlayerController = playerController;
			_audioListenerService = audioListenerService;
			UserInputService = userInputService;
			_adsManager = adsManager;
			TopNotificationService = topNotificationService;
			_rewardService = rewardService;
			_modalViewStack = modalViewStack;
			_viewStack = viewStack;
			SpinnerController = spinnerController;
			ThreadController = threadController;
			ItemStackFactory = itemStackFactory;
			_mediaShareService = mediaShareService;
			_facebookService = facebookService;
			ParticleGeneratorService = particleGeneratorService;
			_atlasResources = atlasResources;
			EntityInteractionService = entityInteractionService;
			_gpcModuleFactory = gpcModuleFactory;
			_textMeshGameObjectFactory = textMeshGameObjectFactory;
			_pingController = pingController;

			_audioListenerService.SetGameAudioListener(PlayerController.AudioListener);
			_audioListenerService.SwitchToMenuListener();
			_audioController.Enabled = false;
			HUDController.CurrentChunkPosition = playerController.ChunkPosition;
			_atlasResources.SetTexturePack(OptionsService.Options.TexturePack);
			_animateTexturesService.UpdateSkin(OptionsService.Options.TexturePack);
			MapController.SetPlayerController(PlayerController);
			MapController.SetRequestChunksAlgorithm(RequestChunksAlgorithm.Extended);
			OptionsService.SetGamesStartedAfterDeath(OptionsService.Options.GamesStartedAfterDeath + 1);
			Subscribe();
			SLogger.LogToReport(SLogger.LogComponents.Messages, $"Create {this}");
		}

		public event Action<UserInfo> GameQuit;
		public event Action GoToCreative;

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		public virtual void Disable()
		{
			_adsManager.FullscreenAdDismissed -= AdsManagerOnFullscreenAdDismissed;
			_isAdsClosed = true;
			_waitForAdsShown = false;
			_modalViewStack.Clear();
			_viewStack.Clear();
			HUDController.Close();

			_audioController.Enabled = false;

			_processingDigStop = false;

			EntityPoolService.ClearEntityPools();
			MapController.ProcessConnectionLost();

			ParticleGeneratorService.Deactivate();
			_animateTexturesService.Disable();

			UserInputService.Disable();
			PlayerController.Enabled = false;
			UserInputService.EscapePressed -= UserInputServiceOnEscapePressed;
			PlayerController.Stop();
		}

		public void ForceQuitToTitle()
		{
			TeleportService.AllRequestedChunksLoaded -= TeleportServiceOnAllRequestedChunksLoaded;
			MapController.InitialBuildChunksCompleted -= MapControllerOnInitialBuildChunksCompleted;
			MapController.AllRequestedChunksLoaded -= MapControllerOnAllRequestedChunksLoaded;
			ThreadController.AddTaskToMainThread(() =>
			{
				SpinnerController.Close(SpinnerPriority.None);
				UserInputService.Disable();
				HUDController.Close();
				QuitGame();
			}, true, Planet.Enums.Thread.TaskType.Critical);
		}

		public void JoinMap(pRoom room, int modeId, long friendId = long.MinValue)
		{
			Map.UpdateRoom(room);
			if (friendId != long.MinValue)
			{
				_originalChunkletLookRadius = OptionsService.Options.ChunkletLookRadius;
				OptionsService.SetChunkletLookRadius(2);
				TeleportToFriendId = friendId;
			}
			MapController.JoinMap(room.id, modeId);
			ToolsService.ApplicationStateManager.SetState(ApplicationState.OnMap);
		}

		public void LeaveMap()
		{
			GPCModule.ProcessLeaveGame();

			DelayedStartLauncher.PerformAction(() =>
			{
				SpinnerController.Show(GPCModule.LeaveGameWaitingType.First, GPCModule.LeaveGameWaitingType.Second, SpinnerPriority.None);
				PlayerController.Enabled = false;
				ProcessActionService.LeaveMapAction();
				UserInputService.Disable();
			}, GPCModule.DelayBeforeLeavingGameInMilliseconds, true, false);
		}

		public void PauseGame(bool isPaused)
		{
			if (isPaused)
			{
				ProcessActionService.PlayerDeactivatedAction(false);
			}
			else
			{
				if (HUDController.CanActivatePlayer)
				{
					ProcessActionService.PlayerActivatedAction();
				}
			}
		}

		public void ProcessRestoreSessionSucceeded()
		{
			_audioController.Enabled = true;
#if !UNITY_WEBGL
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
#endif
			ParticleGeneratorService.Activate();
			_animateTexturesService.Enable();

			MapController.RestoreSessionProcess();
			MapController.AllRequestedChunksLoaded += MapControllerOnAllRequestedChunksLoadedAfterRestoreSession;
			SpinnerController.Show(TeleportService.IsTeleporting ? WaitingType.Teleporting : WaitingType.Connecting, 3,
				SpinnerPriority.None);

			PlayerController.MoveActionIntervalMilliseconds = ToolsService.SetupProtocolSettings.MoveActionIntervalMilliseconds;
		}

		public void QuitGame(bool sendEventOnQuit = true)
		{
			SLogger.LogToReport(SLogger.LogComponents.Messages,
				$"Quit game: [released: {_released}; \n {new System.Diagnostics.StackTrace().Dump(500)}]");

			if (_released)
			{
				return;
			}
			MapController.Destroy();

			_audioController.Enabled = true;

			_adsManager.HideBannerAds();

			StopDig();
			PlayerController.Enabled = false;
			ClearViewStacks();
			ProgressBarController.Close(false);
			HUDController.Close();

			EnvironmentController.Disable();
			_audioListenerService.SwitchToMenuListener();

			if (ToolsService.ApplicationStateManager.IsOnMap())
			{
				ToolsService.ApplicationStateManager.SetState(ApplicationState.MainMenu);
			}

			ToolsService.ApplicationStateManager.PlayerOnMap = false;

			ParticleGeneratorService.Dispose();

#if !UNITY_WEBGL
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
#endif

			OptionsService.Save();

			if (DirectionArrowIsShown)
			{
				DirectionArrowController.Close(false);
			}

			ToolsService.CoordinatesOffsetService.Reset();

			_atlasResources.UnloadMobSkinTextures();
			_atlasResources.UnloadPlayerSkinTextures();

			if (sendEventOnQuit)
			{
				OnGameQuit(null);
			}
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		public virtual void RejoinMap(pPlayer pPlayer, List<Vector2i> chunkPositions)
		{
			StartGameInitialization(pPlayer);
			InitializeMapController();

			EnvironmentController.Enable(PlayerController.Camera);

			if (chunkPositions != null)
			{
				MapController.SyncChunkPositionsFiltered(chunkPositions, false, false);
			}
		}

		public void SetGameType(GameType gameType)
		{
			GameType = gameType;
			GPCModule = _gpcModuleFactory.CreateOrDefault(GameType.ToString());
			GPCModule.SetGameType(GameType);
			HUDController.SetGameType(GameType);
			PlayerController.SetGameType(GameType);
			UserInputService.Register();
			if (!GameType.IsSinglePlayer())
			{
				SubscribeMultiplayerEvents();
			}
		}

		public void ShowHUD()
		{
			HUDController.Show(false);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		public virtual IList<IReleasable> Release()
		{
			GameQuit = null;
			GoToCreative = null;

			_audioController.UnloadResources();
			Resources.UnloadUnusedAssets();

			ToolsService.TimeController.SetPaused(true);
			ToolsService.TimeController.UnsubscribeFromTicksCustom(HighlightEnemies, 10);

			if (OptionsService.Options.AverageFPSInterval > 0)
			{
				_averageFps.Value.StopRecord();
				_averageFps.Value.Show();
			}
			TopNotificationService.Close();

			UserInputService.Unregister();
			_animateTexturesService.Disable();
			ResetTeleportAction();
			ThreadController.Clear(Planet.Enums.Thread.TaskType.Critical);
			DelayedStartLauncher.StopAll();
			Map.ClearRoomData();
			UserInputService.EscapePressed -= UserInputServiceOnEscapePressed;
			TeleportService.TeleportSucceeded -= TeleportServiceOnTeleportSucceeded;
			TeleportService.TeleportFailed -= TeleportServiceOnTeleportFailed;
			MapController.AllRequestedChunksLoaded -= MapControllerOnAllRequestedChunksLoaded;
			MapController.AllRequestedChunksLoaded -= MapControllerOnAllRequestedChunksLoadedAfterRestoreSession;
			MapController.UpdatedChunkMetadata -= MapControllerOnUpdatedChunkMetadata;
			MapController.ChunkReady -= MapControllerOnChunkReady;
			ProcessEventService.UseBlockFailed -= ProcessEventServiceOnUseBlockFailed;
			ProcessEventService.ActionFailed -= ProcessEventServiceOnActionFailed;
			ProcessEventService.BulkBlockUpdates -= ProcessEventServiceOnBulkBlockUpdates;
			ProcessEventService.ModifiedBlock -= ProcessEventServiceOnModifiedBlock;
			ProcessEventService.SubscribeChunksFailed -= ProcessEventServiceOnSubscribeChunksFailed;
			ProcessEventService.PlayerMoveFailedReceived -= ProcessEventServiceOnPlayerMoveFailedReceived;
			ProcessEventService.PositionChangedEventReceived -= ProcessEventServiceOnPositionChangedEventReceived;
			ProcessEventService.MapRejoined -= ProcessEventServiceOnMapRejoined;
			ProcessEventService.LeaveMapFailed -= ProcessEventServiceOnLeaveMapFailed;
			ProcessEventService.PlayerListEvent -= ProcessEventServiceOnPlayerListEvent;
			ProcessEventService.MyPlayerUpdated -= ProcessEventServiceOnMyPlayerUpdated;
			ProcessEventService.BlockEntityUpdated -= ProcessEventServiceOnBlockEntityUpdated;
			ProcessEventService.RestoreSessionFailed -= OnRestoreSessionFailed;
			ProcessEventService.RewardActivitySucceeded -= ProcessEventServiceOnRewardActivitySucceeded;
			ProcessEventService.NotificationMessage -= ProcessEventServiceOnNotificationMessage;
			ProcessEventService.WeatherUpdated -= ProcessEventServiceOnWeatherUpdated;
			PlayerController.TransformChanged -= PlayerControllerOnTransformChanged;
			PlayerController.CameraPositionChange -= PlayerControllerOnCameraPositionChanged;
			PlayerController.HotbarChanged -= PlayerControllerOnHotbarChanged;
			MapController.InitialBuildChunksCompleted -= MapControllerOnInitialBuildChunksCompleted;
			MapController.DisposedChunk -= MapControllerOnDisposedChunk;
			BlockInteractionController.DigFinished -= UserInputService.FinishDig;
			BlockInteractionController.DigFinished -= BlockInteractionControllerOnDigFinished;
			BlockInteractionController.BlockDestroyed -= BlockInteractionControllerOnBlockDestroyed;
			BlockInteractionController.OpenEntity -= BlockInteractionControllerOnOpenEntity;
			UserInputService.Move -= PlayerController.Move;
			UserInputService.SneakModeSet -= UserInputServiceOnSneakModeSet;
			UserInputService.Look -= PlayerController.Look;
			UserInputService.FlyUp -= PlayerController.FlyUp;
			UserInputService.FlyModeSet -= UserInputServiceOnFlyModeSet;
			UserInputService.FlyDown -= PlayerController.FlyDown;
			UserInputService.DigStart -= UserInputServiceOnDigStart;
			BlockInteractionController.DigStarted -= BlockInteractionControllerOnDigStarted;
			UserInputService.Dig -= UserInputServiceOnDig;
			UserInputService.DigStop -= BlockInteractionController.DigStop;
			UserInputService.DigStop -= UserInputServiceOnDigStop;
			UserInputService.Select -= UserInputServiceOnSelect;
			BlockInteractionController.Selected -= BlockInteractionControllerOnSelected;
			UserInputService.Build -= UserInputServiceOnBuild;
			UserInputService.Zoom -= UserInputServiceOnZoom;
			MapController.ChunkletBuilt -= MapControllerOnChunkletBuilt;
			EnvironmentController.SkyLightLevelChanged -= EnvironmentControllerOnSkyLightLevelChanged;
			MapController.VisibleStateChanged -= MapControllerOnVisibleStateChanged;
			OptionsService.ChangeSkinSucceeded -= OptionsServiceOnChangeSkinSucceeded;

			ProcessEventService.JoinMapSucceeded -= ProcessEventServiceOnJoinMapSucceeded;
			ProcessEventService.JoinMapFailed -= ProcessEventServiceOnJoinMapFailed;
			ProcessEventService.RoomUpdated -= ProcessEventServiceRoomUpdated;
			ProcessEventService.FixedPartOfDateUpdated -= ProcessEventServiceOnFixedPartOfDateUpdated;
			ProcessEventService.ChatMessageReceived -= ProcessEventServiceOnChatMessageReceived;
			ProcessEventService.ChatFailedEventReceived -= ProcessEventServiceOnChatFailedEventReceived;
			ProcessEventService.PutBlockFailedEvent -= ProcessEventServiceOnPutBlockFailedEvent;
			_mediaShareService.PrepareForScreenshotTaken -= MediaShareServiceOnPrepareForScreenshotTaken;
			_mediaShareService.ScreenshotTaken -= MediaShareServiceOnScreenshotTaken;
			HUDController.RequestPlayersList -= HUDControllerOnRequestPlayersList;
			HUDController.InputWindowClosed -= HudControllerOnInputWindowClosed;
			HUDController.ConnectionRequiredViewClosed -= HUDControllerOnConnectionRequiredViewClosed;
			HUDController.ConnectionRequiredViewShown -= HUDControllerOnConnectionRequiredViewShown;
			HUDController.InviteUserSelected -= HUDControllerOnInviteUserSelected;
			_rewardService.ActionSucceeded -= RewardServiceOnActionSucceeded;
			_rewardService.ActionFailed -= RewardServiceOnActionFailed;
			_rewardService.RewardedAdDisplayed -= RewardServiceOnRewardedAdDisplayed;
			_pingController.BadConnectionStateChanged -= HUDController.SetBadConnectionSpriteState;
			ProgressBarController.CancelButtonClicked -= ProgressBarControllerOnClosed;
			MapController.ProgressBarValueChanged -= MapControllerOnProgressBarValueChanged;
			_adsManager.FullscreenAdDisplayed -= AdsManagerOnFullscreenAdDisplayed;

			List<IReleasable> releaseList =
				new List<IReleasable>
				{
					GPCModule,
					HUDController,
					MapController,
					_blocksProcessService,
					BlockInteractionController,
					TeleportService,
					ItemStackFactory,
					EntityPoolService,
					EnvironmentController,
					_animateTexturesService,
					ParticleGeneratorService,
					PlayerController,
					EntityInteractionService
				};
			if (_directionArrowController != null)
			{
				releaseList.Add(_directionArrowController);
			}

			GPCModule = null;
			HUDController = null;
			_blocksProcessService = null;
			BlockInteractionController = null;
			TeleportService = null;
			ItemStackFactory = null;
			EntityPoolService = null;
			_animateTexturesService = null;
			EnvironmentController = null;
			ParticleGeneratorService = null;
			PlayerController = null;
			EntityInteractionService = null;

			_released = true;
			return releaseList;
		}


		private void AdsManagerOnFullscreenAdDismissed()
		{
			_adsManager.FullscreenAdDismissed -= AdsManagerOnFullscreenAdDismissed;
			_isAdsClosed = true;
			SLogger.Log(SLogger.LogComponents.Teleport,
				() => "AdsManagerOnFullscreenAdDismissed: _waitForAdsShown = false");
			_waitForAdsShown = false;

			if (TeleportService.IsTeleporting)
			{
				FinishTeleport();
			}
			else
			{
				FinishInitialBuild();
			}
		}


		private void AdsManagerOnFullscreenAdDisplayed()
		{
			if (!_waitForAdsShown)
			{
				return;
			}

			SLogger.Log(SLogger.LogComponents.Teleport,
				() => "AdsManagerOnFullscreenAdDisplayed: _waitForAdsClosed = true;");
			_waitForAdsClosed = true;
			_adsManager.FullscreenAdDismissed += AdsManagerOnFullscreenAdDismissed;
		}

		private void BlockInteractionControllerOnBlockDestroyed(byte blockId)
		{
			if (blockId == 200)
			{
				BlockInteractionController.DigStop();
				if (HUDController.IsShown)
				{
					UserInputService.Disable();
				}
				_rewardService.PerformRewardedVideo();
			}
		}

		private void BlockInteractionControllerOnDigFinished(float f)
		{
			UserInputServiceOnDigStop();
		}

		private void BlockInteractionControllerOnDigStarted(IChunk chunk, byte blockId)
		{
			_processingDigStop = true;
		}

		protected virtual void BlockInteractionControllerOnOpenEntity(Model.Map.Block.Block block, Vector3i position)
		{
			switch (block.Id)
			{
				case 63:
				case 68:
					HUDController.ProcessEscapePressed(false);
					HUDController.Close();
					HUDController.ShowSignWindow();
					OpenedSignPosition = position;
					break;
				default:
					SLogger.LogError("Failed to open entity with id " + block.Id);
					break;
			}
		}

		private void BlockInteractionControllerOnSelected(bool isNewBlock)
		{
			StopDig();
			UserInputService.SetIsNewBlockSelected(isNewBlock);
		}

		private void DialogWindowControllerOnClosed(WindowButtonType windowButtonType, object userInfo)
		{
			var userInfoCast = (UserInfo)userInfo;
			WindowsService.DialogWindowController.ClosedWithArg -= DialogWindowControllerOnClosed;
			switch(windowButtonType)
			{
				case WindowButtonType.Positive:
					TeleportToFriend(userInfoCast);
					break;

				case WindowButtonType.Negative:
					HUDController.ShowFriendshipController(userInfoCast.Id);
					break;

				case WindowButtonType.Neutral:
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
			}
		}

		private void EnvironmentControllerOnSkyLightLevelChanged()
		{
			UpdateEntityLight();
			PlayerController.CheckCurrentItemLightLevelChanged();
		}

		private void FacebookServiceOnFacebookLoginFailed()
		{
			if (_mediaShareService.InitiatedMediaShareAction == MediaShareAction.StartRecording)
			{
				HUDController.ResetVideoRecording();
			}

			_mediaShareService.InitiatedMediaShareAction = MediaShareAction.None;
			SetControlsState(true);

			_facebookService.FacebookLoginSucceeded -= FacebookServiceOnFacebookLoginSucceeded;
			_facebookService.FacebookLoginFailed -= FacebookServiceOnFacebookLoginFailed;
			_facebookService.FacebookAlreadyLogin -= FacebookServiceOnFacebookLoginSucceeded;
		}

		private void FacebookServiceOnFacebookLoginSucceeded()
		{
			_facebookService.FacebookLoginSucceeded -= FacebookServiceOnFacebookLoginSucceeded;
			_facebookService.FacebookLoginFailed -= FacebookServiceOnFacebookLoginFailed;
			_facebookService.FacebookAlreadyLogin -= FacebookServiceOnFacebookLoginSucceeded;

			switch (_mediaShareService.InitiatedMediaShareAction)
			{
				case MediaShareAction.TakeScreenshot:
					ThreadController.AddTask(() =>
					{
						SetControlsState(true);
						_mediaShareService.TakeScreenshot();
					}, Planet.Enums.Thread.Priority.MainThread, Planet.Enums.Thread.TaskType.Default, true);
					break;

				case MediaShareAction.StartRecording:
					SetControlsState(true);
			
					_mediaShareService.StartRecordingVideo();
					break;
			}
		}

		private void FacebookServiceOnPublishPermissionGranted(bool value)
		{
			_facebookService.PublishPermissionGranted -= FacebookServiceOnPublishPermissionGranted;

			if (value)
			{
				_mediaShareService.TakeScreenshot();
			}
			else
			{
				SetControlsState(true);
			}
		}

		private void HUDControllerOnChatMessageSent(Color color, string message)
		{
			if (BWFManager.GetAll(message, ManagerMask.Domain).Count == 0)
			{
				message = BWFManager.ReplaceAll(message, ManagerMask.BadWord);

				ProcessActionService.ChatAction(color.ToHex() + message);
			}
			else
			{
				if (_pMyPlayer == null)
				{
					SLogger.LogError(SLogger.LogComponents.GUI, "_pMyPlayer == null in HUDControllerOnChatMessageSent", true);
					return;
				}

				if (_pMyPlayer.user == null)
				{
					SLogger.LogError(SLogger.LogComponents.GUI, "_pMyPlayer.user == null in HUDControllerOnChatMessageSent", true);
					return;
				}

				AddChatMessage(_pMyPlayer, color.ToHex() + message);
			}
		}

		private void HUDControllerOnConnectionRequiredViewClosed()
		{
			GPCModule.ProcessConnectionRequiredViewClosed();
		}

		private void HUDControllerOnConnectionRequiredViewShown()
		{
			GPCModule.ProcessConnectionRequiredViewShown();
		}

		private void HudControllerOnInputWindowClosed(string text)
		{
			if (OpenedSignPosition == null)
			{
				return;
			}

			HUDController.Show(false);
			HUDController.ProcessEscapePressed(true);
			BlockInteractionController.PutBlockText(text, OpenedSignPosition.Value);
			OpenedSignPosition = null;
		}

		private void HUDControllerOnInviteUserSelected(UserInfo userInfo)
		{
			_userBeingInvitedToPlay = userInfo;
			WindowsService.InputWindowController.Closed += InviteFriendInputOnClosed;
			WindowsService.InputWindowController.ShowInviteFriendInput(OptionsService.Options.Nickname);
		}

		private void HudControllerOnMainViewsStateChanged(bool state)
		{
			if (state)
			{
				UserInputService.Enable();
			}
			else
			{
				UserInputService.Disable();
				PlayerController.Stop();
			}
		}

		private void HUDControllerOnMediaShareActionPerformed(MediaShareAction mediaShareAction)
		{
			switch (mediaShareAction)
			{
				case MediaShareAction.TakeScreenshot:
					if (_facebookService.IsLoggedIn)
					{
						if (_facebookService.IsPublishPermissionsGranted)
						{
							_mediaShareService.TakeScreenshot();
						}
						else
						{
							SetControlsState(false);
							_facebookService.PublishPermissionGranted += FacebookServiceOnPublishPermissionGranted;
							_facebookService.CallFacebookLoginForPublish();
						}
					}
					else
					{
						_mediaShareService.InitiatedMediaShareAction = MediaShareAction.TakeScreenshot;
						SetControlsState(false);
						WindowsService.DialogWindowController.Closed += MediaShareActionWithoutFacebookDialogOnClosed;
						WindowsService.DialogWindowController.ShowShareScreenshotWithoutFacebookDialog();
					}

					break;

				case MediaShareAction.StartRecording:
					if (_facebookService.IsLoggedIn)
					{
						_mediaShareService.StartRecordingVideo();
					}
					else
					{
						_mediaShareService.InitiatedMediaShareAction = MediaShareAction.StartRecording;
						SetControlsState(false);
						WindowsService.DialogWindowController.Closed += MediaShareActionWithoutFacebookDialogOnClosed;
						WindowsService.DialogWindowController.ShowRecordingVideoWithoutFacebookDialog();
					}

					break;

				case MediaShareAction.StopRecording:
					_mediaShareService.StopRecordingVideo(PlayerController.ChunkPosition);
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(mediaShareAction));
			}
		}

		protected virtual void HUDControllerOnOptionsWindowClosed(OptionsItemType changedOptions)
		{
			if (changedOptions.HasFlagFast(OptionsItemType.EnableThirdPersonCamera))
			{
				var viewMode = OptionsService.Options.EnableThirdPersonCamera ? PlayerViewMode.ThirdPersonMode : PlayerViewMode.FirstPersonMode;
				
				PlayerController.SetCameraMode(viewMode, GameType == GameType.Creative);
				if (_directionArrowController != null && _directionArrowController.IsShown)
				{
					_directionArrowController.UpdatePlayerTransform(PlayerController.Head);
				}

				_audioListenerService.SetGameAudioListener(PlayerController.AudioListener);
			}

			if (changedOptions.HasFlagFast(OptionsItemType.DisableNight) ||
				changedOptions.HasFlagFast(OptionsItemType.EnableClouds) ||
				changedOptions.HasFlagFast(OptionsItemType.FancyGraphics))
			{
				EnvironmentController.UpdateSettings();
				EnvironmentController.ChangeEnvironment(true);
			}

			if (changedOptions.HasFlagFast(OptionsItemType.FancyGraphics))
			{
				MapController.RebuildMapLight();
			}

			if (changedOptions.HasFlagFast(OptionsItemType.ViewDistance))
			{
				ChangeViewDistance();
			}

			if (changedOptions.HasFlagFast(OptionsItemType.EnableAutoHighlightMyChunks))
			{
				MapController.CheckWhetherNearbyChunksAreMine();
			}

			if (changedOptions.HasFlagFast(OptionsItemType.HorizontalMovementMode))
			{
				PlayerController.SetHorizontalMovementMode();
			}

			if (OptionsService.Options.EnableThirdPersonCamera)
			{
				PlayerController.SetThirdCameraDistance(OptionsService.Options.ThirdPersonCameraDistance);
			}

			if (changedOptions.HasFlagFast(OptionsItemType.AverageFPSInterval))
			{
				if (OptionsService.Options.AverageFPSInterval > 0)
				{
					_averageFps.Value.StartRecord();
				}
				else
				{
					_averageFps.Value.StopRecord();
				}
			}

			if (IsTexturePackChanged(changedOptions))
			{
				_atlasResources.SetTexturePack(OptionsService.Options.TexturePack);
				_animateTexturesService.UpdateSkin(OptionsService.Options.TexturePack);
				PlayerController.SelectInventoryItem(PlayerController.CurrentItemSlot, false, true);
				MapController.RebuildMapLight();
				HUDController.UpdateHotBar();
				HUDController.UpdateInventory();
			}

			if (changedOptions.HasFlagFast(OptionsItemType.EnableShadowProjector))
			{
				EntityPoolService.SetOptionsConditionForShadow(OptionsService.Options.EnableShadowProjector);
				PlayerController.SetOptionsConditionForShadow(OptionsService.Options.EnableShadowProjector);
			}

			GPCModule.ProcessOptionsWindowClosed(changedOptions);
		}
		private static bool IsTexturePackChanged(OptionsItemType changedOptions)
		{
			return changedOptions.HasFlagFast(OptionsItemType.DefaultTexture) ||
				   changedOptions.HasFlagFast(OptionsItemType.MedievalTexture) ||
				   changedOptions.HasFlagFast(OptionsItemType.ModernTexture) ||
				   changedOptions.HasFlagFast(OptionsItemType.TechnologyTexture) ||
				   changedOptions.HasFlagFast(OptionsItemType.TronTexture);
		}

		protected virtual void HUDControllerOnQuitMenuItemPressed()
		{
			ProcessActionService.PlayerDeactivatedAction(false);
			if (GameType != GameType.SingleplayerCreative &&
				GameType != GameType.SingleplayerSurvival &&
				GameType != GameType.Tutorial &&
				!OptionsService.Options.HasSpecifiedGenderAge &&
				ProcessActionService.IsOnline)
			{
				OptionsService.SetShouldAskGenderAge(true);
			}

			if (Map.IsOwnedRoom && Map.RoomOwnerId != Account.PlayerId && !Map.IsRoomRated)
			{
				WindowsService.DialogWindowController.ShowLikeRoomDialog();
				WindowsService.DialogWindowController.Closed += LikeRoomDialogWindowControllerOnClosed;
			}
			else
			{
				LeaveMap();
			}
		}

		protected virtual void HUDControllerOnReady()
		{
			EntityPoolService.EnableEntityRenderers(true);
			_animateTexturesService.Enable();

			HUDController.Ready -= HUDControllerOnReady;
			HUDController.StateChanged += HUDControllerOnStateChanged;

			ProcessActionService.PlayerActivatedAction();
			
			EnableRenderers(true);

			if (TeleportToFriendId != 0 && IsPossibleToTeleportToFriend)
			{
				TeleportToFriend();
			}
			else if (WindowsService.IsAnyModalWindowShown)
			{
				HUDController.Close();
			}
			else
			{
				UserInputService.Enable();
				PlayerController.Enabled = true;
			}
			SLogger.Log(SLogger.LogComponents.GUI, () => $"HUDControllerOnReady. HotbarSize = {HUDController.HotbarSize}");
			ProgressBarController.CancelButtonClicked -= ProgressBarControllerOnClosed;
			ProgressBarController.Close(false);
			HUDController.Initialize(PlayerController.InventoryController.Inventory);
			if (PlayerController.CurrentHotbarSlot >= HUDController.HotbarSize)
			{
				PlayerController.SelectInventoryItem(0, true, false);
			}

			PlayerController.CheckCurrentItemLightLevelChanged();
			HUDController.UpdateHotBar();
			_audioController.Enabled = true;
		}

		private void HUDControllerOnRequestPlayersList()
		{
			ProcessActionService.ListPlayersAction();
		}

		[SuppressMessage("ReSharper", "UnusedParameter.Global")]
		protected virtual void HUDControllerOnStateChanged(bool hudIsShown)
		{
			EnableRenderers(hudIsShown);
		}

		private void HUDControllerOnTeleportToPlayer(UserInfo userInfo, long playerId)
		{
			//current room
			if (userInfo == null || userInfo.Room.id == Map.RoomId)
			{
				TeleportToPlayer(playerId, true);
			}
			else//another room
			{
				WindowsService.DialogWindowController.ClosedWithArg += DialogWindowControllerOnClosed;
				WindowsService.DialogWindowController.ShowTeleportToFriendOnAnotherRoomDialog(userInfo);
			}
        }

        [SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
        protected virtual void HudControllerOnToolButtonClicked(IToolButton toolButton, bool hotbarClicked)
        {
            if (PlayerController.CurrentItemSlot != toolButton.Index)
            {
                PlayerController.SetCurrentItemSlot(toolButton.Index, hotbarClicked);
                ProcessActionService.HandAction(ActionType.ChangeItem, toolButton.ItemStack.ToPItem());
                HUDController.UpdateAndSelectHotBarSlot(toolButton.Index, true);
            }
        }

        [SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void HudControllerOnUserInputStateChanged(bool state)
		{
			if (!state)
			{
				PlayerController.Stop();
			}
			Resources.UnloadUnusedAssets();
		}

		private void InviteFriendInputOnClosed(WindowButtonType buttonType, string invitationMessage)
		{
			WindowsService.InputWindowController.Closed -= InviteFriendInputOnClosed;

			if (buttonType == WindowButtonType.Positive)
			{
				FriendshipService.InviteFriendToPlay(_userBeingInvitedToPlay.Id, invitationMessage);
				TopNotificationService.ShowFriendshipNotification(string.Format(LangResources.Friendship.UserInvited,
					_userBeingInvitedToPlay.Nickname), _userBeingInvitedToPlay.Id, true, true, NotificationLevel.Critical);
			}
		}

		private void JoinMapFailedMessageWindowControllerOnClosed()
		{
			WindowsService.MessageWindowController.Closed -= JoinMapFailedMessageWindowControllerOnClosed;
			ProgressBarController.Close(false);
			QuitGame();
		}

		private void LikeRoomDialogWindowControllerOnClosed(WindowButtonType windowButtonType)
		{
			WindowsService.DialogWindowController.Closed -= LikeRoomDialogWindowControllerOnClosed;

			switch (windowButtonType)
			{
				case WindowButtonType.Positive:
					ProcessActionService.RateRoomAction(Map.RoomId, 1);
					break;
				case WindowButtonType.Negative:
					ProcessActionService.RateRoomAction(Map.RoomId, -1);
					break;
				default:
					SLogger.LogException(new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null));
					break;
			}

			Map.MarkRoomAsRated(windowButtonType == WindowButtonType.Positive);

			LeaveMap();
		}

		private void MapControllerOnAllRequestedChunksLoaded(TeleportChunkLoadState teleportChunkLoadState)
		{
			if (teleportChunkLoadState != TeleportChunkLoadState.AllChunkLoaded)
			{
				return;
			}

			MapController.AllRequestedChunksLoaded -= MapControllerOnAllRequestedChunksLoaded;

			UpdateEntityLight();
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void MapControllerOnAllRequestedChunksLoadedAfterRestoreSession(TeleportChunkLoadState teleportChunkLoadState)
		{
			if (teleportChunkLoadState != TeleportChunkLoadState.AllChunkLoaded)
			{
				return;
			}

			MapController.AllRequestedChunksLoaded -= MapControllerOnAllRequestedChunksLoadedAfterRestoreSession;

			MapController.RebuildChunklets();

			ThreadController.AddTaskToMainThread(() =>
			{
				SpinnerController.Close(SpinnerPriority.None);
				ProcessActionService.HandAction(ActionType.HoldFinish);

				if (!MapController.IsAllChunksBuilt())
				{
					ProgressBarController.Show();
					ProgressBarController.EnableBackButton(true);
					ProgressBarController.SetProgress(95);
				}
				else
				{
					_viewStack.Clear();
					_modalViewStack.Clear();
					ProgressBarController.Close(false);
					HUDControllerOnStateChanged(true);
					HUDController.Show(false);
					UserInputService.Enable();
					PlayerController.Enabled = true;
					UserInputService.EscapePressed += UserInputServiceOnEscapePressed;
				}

				EnvironmentController.ChangeEnvironment(false);
			}, false, Planet.Enums.Thread.TaskType.Default);
		}

		private void MapControllerOnChunkletBuilt(Vector3i position)
		{
			EntityPoolService.UpdateEntityLight(position);

			if (Chunklet.ToChunkletPosition(PlayerController.Position3I).Equals(position))
			{
				PlayerController.CheckCurrentItemLightLevelChanged();
			}
		}

		private void MapControllerOnChunkReady(Vector2i chunkPosition)
		{
			_blocksProcessService.ProcessDelayedPutBlockOnChunk(chunkPosition);
		}

		private void MapControllerOnDisposedChunk(Vector2i chunkPosition)
		{
			EntityPoolService.ClearChunkEntities(chunkPosition);
		}

		protected virtual void MapControllerOnInitialBuildChunksCompleted()
		{
			MapController.ChunkletBuilt += MapControllerOnChunkletBuilt;
			EnvironmentController.SkyLightLevelChanged += EnvironmentControllerOnSkyLightLevelChanged;
			MapController.VisibleStateChanged += MapControllerOnVisibleStateChanged;
			MapController.InitialBuildChunksCompleted -= MapControllerOnInitialBuildChunksCompleted;

			EnvironmentControllerOnSkyLightLevelChanged();

			_allInitialChunksLoaded = true;
			FinishInitialBuild();
			ToolsService.TimeController.SetPaused(false);

			CheckCollidePlayerWithInteractiveBlocks(true);

			if (OptionsService.Options.AverageFPSInterval > 0)
			{
				_averageFps.Value.Reset();
				_averageFps.Value.StartRecord();
			}
		}
		private void MapControllerOnMaxChunksCountExceeded()
		{
			ThreadController.AddTaskToMainThread(ProcessActionService.CloseSession, true, Planet.Enums.Thread.TaskType.Connection);
		}

		private void MapControllerOnProgressBarValueChanged(int diff)
		{
			ProgressBarController.ChangeProgress(diff);
		}

		protected virtual void MapControllerOnUpdatedChunkMetadata(IChunk chunk)
		{
			SetChunkRentabilityType(chunk);
		}

		private void MapControllerOnVisibleStateChanged(Vector3i position, bool isShown)
		{
			ThreadController.AddTaskToMainThread(() =>
			{
				EntityPoolService.CheckVisibilityEntity(position, isShown);
			}, false, Planet.Enums.Thread.TaskType.BuildChunklet);
		}

		private void MediaShareActionWithoutFacebookDialogOnClosed(WindowButtonType windowButtonType)
		{
			WindowsService.DialogWindowController.Closed -= MediaShareActionWithoutFacebookDialogOnClosed;

			switch (windowButtonType)
			{
				case WindowButtonType.Positive:
					_facebookService.FacebookLoginSucceeded += FacebookServiceOnFacebookLoginSucceeded;
					_facebookService.FacebookLoginFailed += FacebookServiceOnFacebookLoginFailed;
					_facebookService.FacebookAlreadyLogin += FacebookServiceOnFacebookLoginSucceeded;
					_facebookService.Login();
					break;
				case WindowButtonType.Negative:
				case WindowButtonType.Neutral:
					_mediaShareService.InitiatedMediaShareAction = MediaShareAction.None;
					SetControlsState(true);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(windowButtonType));
			}
		}

		private void MediaShareServiceOnPrepareForScreenshotTaken()
		{
			SetControlsState(false);
		}

		private void MediaShareServiceOnScreenshotTaken(string message, Texture2D texture, bool share)
		{
			if (share)
			{
				if (_facebookService.IsPublishPermissionsGranted)
				{
					_facebookService.PostScreenshotToFacebook(texture, message);
				}
				else
				{
					_facebookService.CallFacebookLoginForPublish();
					return;
				}

				_mediaShareService.ClosePostScreenshotWindow();
			}

			SetControlsState(true);
			Resources.UnloadUnusedAssets();
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void OnRestoreSessionFailed(ActionError error)
		{
			_audioController.Enabled = true;
			UserInputService.EscapePressed += UserInputServiceOnEscapePressed;
			QuitGame();
		}

		private void OptionsServiceOnChangeSkinSucceeded()
		{
			PlayerController.UpdateSkin();
		}

		[SuppressMessage("ReSharper", "UnusedParameter.Local")]
		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void PlayerControllerOnCameraPositionChanged(Vector3 position )
		{
			EnvironmentController.ChangeEnvironment(false);
		}

		private void PlayerControllerOnHotbarChanged(int[] hotBar)
		{
			if (PlayerController.IsAlive)
			{
				ProcessActionService.UpdateHotbarAction(hotBar);
			}
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void PlayerControllerOnTransformChanged(PlayerMove move)
		{
			var moveActionData = (PlayerMoveActionData)move;

			if (move.ChangedBlock)
			{
				EnvironmentController.ChangeEnvironment(false);
			}

			UpdatePositionInfo(moveActionData.ChunkPosition, move.MoveData.Yaw, moveActionData.BlockPosition, move.ChangedBlock);
			CheckCollidePlayerWithInteractiveBlocks();

			var chunk = Map.GetChunk(moveActionData.ChunkPosition);
			if (chunk.IsStub)
			{
				return;
			}

			var compressedBodyContacts = (short)(((PlayerController.LastSentBodyContacts ^ PlayerController.BodyContactsData) >> 1) | PlayerController.BodyContactsData);
			PlayerController.LastSentBodyContacts = PlayerController.BodyContactsData;
			moveActionData.BodyContactsData = compressedBodyContacts;

			ProcessActionService.PlayerMoveAction(moveActionData);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void ProcessEventServiceOnActionFailed(ActionError actionError, pMessage.Type type)
		{
			switch (actionError)
			{
				case ActionError.InvalidSessionKey:
				case ActionError.SessionExpired:
					ProcessActionService.CloseSession();
					break;

				case ActionError.PvENotAllowedInCreativeMode:
					break;
				case ActionError.PvENotAllowedInBattlegroundMode:
					HUDController.AddSystemMessage(LangResources.ActionErrors.InBattleRestriction, SystemMessagesType.Warning);
					break;
			}
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void ProcessEventServiceOnBlockEntityUpdated(pBlockEntity blockEntity)
		{
			switch (blockEntity.type)
			{
				case pBlockEntityType.SIGN:
					var blockWorldPosition = Chunk.ToWorldPosition(new Vector2i(blockEntity.chunk_position.x, blockEntity.chunk_position.z),
						TDLBlockParser.ExtractPosition(blockEntity.block_index));
					var chunklet = Map.GetChunk(new Vector2i(blockEntity.chunk_position.x, blockEntity.chunk_position.z)).Chunklets[blockWorldPosition.Y >> 4];
					var blockPosition = Chunklet.ToLocalPosition(blockWorldPosition);
					if (!string.IsNullOrEmpty(blockEntity.sign.title) && !chunklet.SignBlockText.ContainsKey(blockPosition))
					{
						chunklet.SignBlockText[blockPosition] = _textMeshGameObjectFactory.CreateSignTextMesh(blockEntity.sign.title);
						chunklet.SetDirty();
					}
					break;
			}
		}

		private void ProcessEventServiceOnBulkBlockUpdates(pChunkPosition chunkPosition, bool isStopped)
		{
			_blocksProcessService.UpdateListOfLockedChunks(new Vector2i(chunkPosition.x, chunkPosition.z), !isStopped);
		}

		private void ProcessEventServiceOnChatFailedEventReceived(ActionError actionError)
		{
			string message;
			switch (actionError)
			{
				case ActionError.ChatMessageFailed:
					message = LangResources.Errors.InvalidChatMessage;
					break;
				case ActionError.InappropriateMessage:
					message = LangResources.Errors.BadWord;
					break;
				default:
					SLogger.LogError(SLogger.LogComponents.Network, $"Uncaught ActionError: {actionError}");
					return;
			}

			HUDController.AddSystemMessage(message, SystemMessagesType.Warning);
		}

		private void ProcessEventServiceOnChatMessageReceived(pPlayer pPlayer, string message)
		{
			AddChatMessage(pPlayer, message);
		}

		private void ProcessEventServiceOnFixedPartOfDateUpdated(pPartOfDay? partOfDay)
		{
			EnvironmentController.FixPartOfDay(partOfDay);
		}

		private void ProcessEventServiceOnJoinMapFailed(ActionError actionError)
		{
			ProblemReportSender.SendReportAProblem($"JoinMapFailed: {actionError}");

			WindowsService.MessageWindowController.Closed += JoinMapFailedMessageWindowControllerOnClosed;

			switch (actionError)
			{
				case ActionError.RoomIsFull:
					WindowsService.MessageWindowController.ShowRoomNotAccessibleMessage();
					break;
				default:
					WindowsService.MessageWindowController.ShowEnterRoomFailedErrorMessage();
					break;
			}
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void ProcessEventServiceOnJoinMapSucceeded(pPlayer pPlayer)
		{
			StartGameInitialization(pPlayer);
			EnvironmentController.Enable(PlayerController.Camera);
			MapController.SyncChunkPositions(null, true, false);
			DelayedStartLauncher.PerformAction(() => ProgressBarController.EnableBackButton(true), 0, true, false);
			ScheduleShowFullscreenAd();

			const string eventName1 = "JoinMap";
			var param1 = new Dictionary<string, string>();
			param1.Add("InvertYAxis", OptionsService.Options.InvertYAxis.ToString());
			param1.Add("IsLeftHandedMode", OptionsService.Options.IsLeftHandedMode.ToString());
			param1.Add("IsSplitControlMode", OptionsService.Options.IsSplitControlMode.ToString());
			param1.Add("HideMovePad", OptionsService.Options.HideMovePad.ToString());
			param1.Add("Skin", OptionsService.Options.Skin.ToString());
			AnalyticsWrapper.LogEventWithParameters(eventName1, param1);

			const string eventName2 = "JoinMapGraphicsOption";
			var param2 = new Dictionary<string, string>();
			param2.Add("EnableClouds", OptionsService.Options.EnableClouds.ToString());
			param2.Add("ChunkletLookRadius", OptionsService.Options.ChunkletLookRadius.ToString());
			param2.Add("DisableNight", OptionsService.Options.DisableNight.ToString());
			param2.Add("FieldOfView", OptionsService.Options.FieldOfView.ToString());
			param2.Add("TexturePack", OptionsService.Options.TexturePack.ToString());
			AnalyticsWrapper.LogEventWithParameters(eventName2, param2);
		}

		[SuppressMessage("ReSharper", "UnusedParameter.Local")]
		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void ProcessEventServiceOnLeaveMapFailed(ActionError actionError)
		{
			SpinnerController.Close(SpinnerPriority.None);
			HUDController.Show(false);
			UserInputService.Enable();
			PlayerController.Enabled = true;
			OptionsService.SetShouldAskGenderAge(false);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void ProcessEventServiceOnMapRejoined(pPlayer playerInfo, List<Vector2i> chunkPositions)
		{
			ToolsService.ApplicationStateManager.SetState(ApplicationState.OnMap);
			InitializePlayerMapPosition(playerInfo.position);
			EnvironmentController.Enable(PlayerController.Camera);
			if (SubscribeNeeded)
			{
				SubscribeChunksAfterRejoin(chunkPositions);
			}
			UpdatePlayerInfo(playerInfo);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		[SuppressMessage("ReSharper", "UnusedParameter.Local")]
		protected virtual void ProcessEventServiceOnModifiedBlock(BlockInfo blockInfo, long playerId)
		{
			_blocksProcessService.ProcessModifiedBlockEvent(blockInfo);
			PlayerController.UpdateCamera();
			EntityPoolService.PlayBuildAnimation(playerId);
		}

		[SuppressMessage("ReSharper", "UnusedParameter.Local")]
		private void ProcessEventServiceOnMyPlayerUpdated(pPlayer playerInfo)
		{
			var homePoint = GetHomePointWorldPosition(playerInfo);
			ShowNewRespawnPointNotification(homePoint);
			UpdatePlayerInfo(playerInfo);
		}

		private void ProcessEventServiceOnNotificationMessage(string message)
		{
			HUDController.ShowServerMessage(message);
		}

		private void ProcessEventServiceOnPlayerListEvent(List<pPlayer> pPlayers)
		{
			HUDController.SetFarPlayersInPlayersList(pPlayers);
		}

		private void ProcessEventServiceOnPlayerMoveFailedReceived(pMapPosition pMapPosition)
		{
			InitializePlayerMapPosition(pMapPosition);
		}

		private void ProcessEventServiceOnPositionChangedEventReceived(pMapPosition pMapPosition)
		{
			var reinitializeEntityPools = false;

			if (ToolsService.CoordinatesOffsetService.IsOffsetUpdateNeededForPosition(
				PlayerController.ChunkPosition, pMapPosition.chunk_position))
			{
				UpdateOffset(pMapPosition.chunk_position);
				reinitializeEntityPools = true;
				EntityPoolService.ClearEntityPools();
			}

			pMapPosition.chunk_position = ToolsService.CoordinatesOffsetService.ApplyOffset(pMapPosition.chunk_position);

			InitializePlayerMapPosition(pMapPosition);

			if (reinitializeEntityPools)
			{
				MapController.SyncChunkPositions(Map.GetChunksPositions(), true, true);
			}
		}

		private void ProcessEventServiceOnPutBlockFailedEvent(ActionError actionError)
		{
			var message = string.Empty;
			switch (actionError)
			{
				case ActionError.ChunkLost:
				case ActionError.InvalidBlockPosition:
					message = LangResources.ActionErrors.PutBlockFailed;
					break;
				case ActionError.PutBlockDistanceExceeded:
					message = LangResources.ActionErrors.PutBlockDistanceExceeded;
					break;
				case ActionError.PutBlockSpawnZoneRestriction:
					message = LangResources.ActionErrors.SpawnZoneRestriction;
					break;
				case ActionError.InvalidBlockIndex:
					message = LangResources.ActionErrors.InvalidBlockIndex;
					break;
				case ActionError.InvalidBlockType:
					message = LangResources.ActionErrors.InvalidBlockType;
					break;
				case ActionError.InvalidBlockData:
					message = LangResources.ActionErrors.InvalidBlockData;
					break;
				case ActionError.BasementNotSpecified:
					message = LangResources.ActionErrors.BasementNotSpecified;
					break;
				case ActionError.IllegalBlockPosition:
					message = LangResources.ActionErrors.IllegalBlockPosition;
					break;
				case ActionError.IllegalBasement:
					message = LangResources.ActionErrors.IllegalBasement;
					break;
				case ActionError.BlockReplacement:
					message = LangResources.ActionErrors.BlockReplacement;
					break;
				case ActionError.ImmutableBlock:
					message = LangResources.ActionErrors.ImmutableBlock;
					break;
				case ActionError.NonsubscribedChunk:
					message = LangResources.ActionErrors.NonsubscribedChunk;
					break;
				case ActionError.UserNotLoggedIn:
					message = LangResources.ActionErrors.UserNotLoggedIn;
					break;
				case ActionError.PutBlockRentedChunkRestriction:
					message = LangResources.ActionErrors.PrivateChunkPutBlockRestriction;
					break;
			}

			if (actionError == ActionError.WaitForLockedChunkAfterDig)
			{
				return;
			}

			if (string.IsNullOrEmpty(message))
			{
				ProblemReportSender.SendReportAProblem($"PutBlockFailedEvent: {actionError}");
			}
			else
			{
				HUDController.AddSystemMessage(message, SystemMessagesType.Warning);
			}
		}

		private void ProcessEventServiceOnRewardActivitySucceeded(long coins)
		{
			if (!HUDController.IsShown)
			{
				return;
			}

			TopNotificationService.ShowNotification(string.Format(LangResources.Store.RewardSucceeded, coins),
				source: TopNotificationSource.None, metaData: null, nguiFont: true, enqueue: true, sound: true, priority: true, iconPath: "Shared/GiftBox",
				notificationLevel: NotificationLevel.Critical);
			_audioController.PlayBonusReceive();
		}

		private void ProcessEventServiceOnSubscribeChunksFailed(ActionError actionError, List<Vector2i> chunkPositions)
		{
			MapController.DumpMapStateToReport();
			MapController.SyncChunkPositionsFiltered(chunkPositions, false, false);
		}

		private void ProcessEventServiceOnUseBlockFailed(ActionError actionError)
		{
			HUDController.AddSystemMessage(LangResources.ActionErrors.UseBlockFailed, SystemMessagesType.Warning);
		}

		private void ProcessEventServiceOnWeatherUpdated(pWeatherState weatherState)
		{
			EnvironmentController.ToggleWeatherState(weatherState);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void ProcessEventServiceRoomUpdated(pRoom room)
		{
			Map.UpdateRoom(room);
			InitializeMapController();
		}

		private void ProgressBarControllerOnClosed()
		{
			HUDController.Close();
			SpinnerController.Show(WaitingType.Connecting, 3, SpinnerPriority.None);
			ProcessActionService.LeaveMapActionIgnoringAppState();
			ThreadController.Clear(Planet.Enums.Thread.TaskType.ChunkData | Planet.Enums.Thread.TaskType.BuildChunklet);
		}

		private void RewardServiceOnActionFailed(RewardService.FailReason reason)
		{
			if (HUDController.IsShown && reason == RewardService.FailReason.RewardedAdsArentAvailable)
			{
				TopNotificationService.ShowNotification(
					LangResources.Messages.UnableToLoadRewardedVideo,
					source: TopNotificationSource.None, metaData: null, nguiFont: true, enqueue: true, sound: true, priority: false,
					iconPath: string.Empty, notificationLevel: NotificationLevel.Critical
				);
			}
			SpinnerController.Close(SpinnerPriority.None);
			ActivatePlayerAfterRewardedAdsClose();
		}

		private void RewardServiceOnActionSucceeded(RewardStoreItemType type)
		{
			SpinnerController.Close(SpinnerPriority.None);
			ActivatePlayerAfterRewardedAdsClose();
		}

		private void RewardServiceOnRewardedAdDisplayed()
		{
			ProcessActionService.HandAction(ActionType.HoldFinish);
			ProcessActionService.PlayerDeactivatedAction(true);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void TeleportServiceOnAllRequestedChunksLoaded(TeleportChunkLoadState teleportChunkLoadState)
		{
			if (!ToolsService.ApplicationStateManager.IsOnMap())
			{
				//If game quit was pressed during teleport.
				return;
			}

			switch (teleportChunkLoadState)
			{
				case TeleportChunkLoadState.FirstChunkLoaded:
					SLogger.Log(SLogger.LogComponents.Teleport, () => "TeleportServiceOnAllRequestedChunksLoaded - FirstChunkLoaded");
					MapController.SubscribeChunksAfterTeleport();
					break;

				case TeleportChunkLoadState.AllChunkLoaded:
					if (TeleportToFriendId != 0)
					{
						ThreadController.AddTaskToMainThread(() => RestoreLookRadius(), false, Planet.Enums.Thread.TaskType.Default);
					}
					_allChunksLoaded = true;
					SLogger.Log(SLogger.LogComponents.Teleport, () => "TeleportServiceOnAllRequestedChunksLoaded - AllChunkLoaded");
					FinishTeleport();
					break;

				case TeleportChunkLoadState.NotAllChunksLoaded:
					throw new NotSupportedException(nameof(teleportChunkLoadState));

				default:
					throw new ArgumentOutOfRangeException(nameof(teleportChunkLoadState));
			}
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void TeleportServiceOnTeleportFailed(ActionError actionError)
		{
			if (actionError != ActionError.ActionRestrictedByCoolDown)
			{
				ResetTeleportAction();
			}

			switch (actionError)
			{
				case ActionError.UserInTransition:
					HUDController.Show(false);
					TopNotificationService.ShowNotification(
						LangResources.ActionErrors.InvalidPlayerPosition,
						source: TopNotificationSource.None, metaData: null, nguiFont: true, enqueue: true, sound: true, priority: false,
						iconPath: string.Empty, notificationLevel: NotificationLevel.Critical
					);

					break;
				case ActionError.TeleportTriesExceeded:
					HUDController.Show(false);
					HUDController.AddSystemMessage(LangResources.ActionErrors.InvalidRequest, SystemMessagesType.Warning);

					break;
				case ActionError.ActionRestrictedByCoolDown:
					if (LastTeleportAction == null)
					{
					   SLogger.LogWarning(SLogger.LogComponents.GUI,
						   () => "Something went wrong - LastTeleportAction is null! This shouldn't happen");
						HUDController.Show(false);
					}
					else
					{
						IgnoreTimeLimit = true;
						LastTeleportAction();
						return;
					}

					break;
				case ActionError.TeleportPositionForbidden:
					HUDController.Show(false);
					HUDController.AddSystemMessage(LangResources.ActionErrors.InvalidTeleportPosition, SystemMessagesType.Warning);

					break;
				case ActionError.TeleportationFailed:
					HUDController.Show(false);

					break;

				default:
					HUDController.Show(false);
					SLogger.LogError(SLogger.LogComponents.Network, "Uncaught error code: " + actionError);

					break;
			}

			RestoreLookRadius();
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void TeleportServiceOnTeleportSucceeded(pMapPosition mapPosition)
		{
			SLogger.Log(SLogger.LogComponents.Teleport, () => "TeleportServiceOnTeleportSucceeded");
			SLogger.Log(SLogger.LogComponents.Teleport, () => "_waitForAdsShown = true");

			_allChunksLoaded = false;
			ResetTeleportAction();
			MapController.EnableChunkletsRenderer(true);

			ICoordinatesOffsetService offsetService = ToolsService.CoordinatesOffsetService;

			var serverNewChunkPositionPchunk = offsetService.ApplyOffset(mapPosition.chunk_position);
			var teleportToCurrentChunk = PlayerController.ChunkPosition ==
										 offsetService.ApplyOffset(mapPosition.chunk_position.x, mapPosition.chunk_position.z);
			var isNewChunkPositionCorrect =
				Map.IsCorrectChunkPosition(new Vector2i(serverNewChunkPositionPchunk.x, serverNewChunkPositionPchunk.z), false);
			if (!isNewChunkPositionCorrect)
			{
				UpdateOffset(mapPosition.chunk_position);
				serverNewChunkPositionPchunk = offsetService.ApplyOffset(mapPosition.chunk_position);
			}
			mapPosition.chunk_position = serverNewChunkPositionPchunk;

			InitializePlayerMapPosition(mapPosition);
			PlayerController.Enabled = false;

			if (teleportToCurrentChunk)
			{
				TeleportServiceOnAllRequestedChunksLoaded(TeleportChunkLoadState.AllChunkLoaded);
			}
			else
			{
				EntityPoolService.ClearEntityPools();
				MapController.SubscribeChunk(PlayerController.ChunkPosition,
					() => { TeleportService.AllRequestedChunksLoaded += TeleportServiceOnAllRequestedChunksLoaded; },
					isNewChunkPositionCorrect);
			}

			_waitForAdsShown = true;
			_isAdsClosed = false;
			_adsManager.ShowFullscreenAd(LocationType.Teleport, true);
		}

		private void UserInputServiceOnAlphanumericKeyButtonPressed(KeyCode keyCode)
		{
			HUDController.SelectHotbarItem(keyCode);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UserInputServiceOnBuild(Vector2 fingerPosition)
		{
			StopDig();

			if (CheckOnEntityClicked(fingerPosition, true) || GPCModule.CheckIntersectionBetweenBlockAndEnemies(fingerPosition))
			{
				return;
			}

			long? renterId;
			switch (BlockInteractionController.Build(fingerPosition, out renterId))
			{
				case ProcessBlockResult.SpawnZone:
					ShowSpawnZoneRestrictionMessage();
					break;
				case ProcessBlockResult.RentedChunk:
					ProcessEditChunkRentedByOtherUser(renterId);
					break;
				case ProcessBlockResult.NeighborChunkAbsent:
					HUDController.AddSystemMessage(LangResources.Messages.BuildWithoutNeighborChunksLoadMessage, SystemMessagesType.Warning);
					break;
				case ProcessBlockResult.ModifyBorderMap:
					HUDController.AddSystemMessage(LangResources.Messages.ModifyBorderMapMessage, SystemMessagesType.Warning);
					break;
				case ProcessBlockResult.EditMapForbidden:
					ShowEditMapForbiddenMessage();
					break;
				case ProcessBlockResult.EditMapAllowedOnlyForFriends:
					ProcessEditMapAllowedOnlyForFriends(renterId);
					break;
				case ProcessBlockResult.HomePoint:
					ShowHomePointInSpawnZoneMessage();
					break;
			}
		}

		private void UserInputServiceOnCButtonPressed()
		{
			HUDController.ClearChatMessages();
		}

		private void UserInputServiceOnControlButtonPressed(bool state)
		{
			if (state)
			{
				PlayerController.Stop();
			}
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UserInputServiceOnDig(Vector2 fingerPosition, DigEventArgs digEventArgs)
		{
			switch (BlockInteractionController.TryRemoveBlock(fingerPosition, digEventArgs))
			{
				case ProcessBlockResult.DigTvBlockInBattleMode:
					HUDController.AddSystemMessage(LangResources.Messages.DigTvBlockInBattleMode, SystemMessagesType.Error);
					break;
				case ProcessBlockResult.NeighborChunkAbsent:
					HUDController.AddSystemMessage(LangResources.Messages.BuildWithoutNeighborChunksLoadMessage, SystemMessagesType.Warning);
					break;
				case ProcessBlockResult.ModifyBorderMap:
					HUDController.AddSystemMessage(LangResources.Messages.ModifyBorderMapMessage, SystemMessagesType.Warning);
					break;
			}
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UserInputServiceOnDigStart(Vector2 vector2)
		{
			long? renterId;
			switch (BlockInteractionController.GetChunkRentStatus(vector2, out renterId))
			{
				case ProcessBlockResult.SpawnZone:
					ShowSpawnZoneRestrictionMessage();
					break;
				case ProcessBlockResult.RentedChunk:
					ProcessEditChunkRentedByOtherUser(renterId);
					break;
				case ProcessBlockResult.Success:
				case ProcessBlockResult.SuccessInMyChunk:
					BlockInteractionController.DigStart(vector2);
					break;
				case ProcessBlockResult.EditMapForbidden:
					ShowEditMapForbiddenMessage();
					break;
				case ProcessBlockResult.EditMapAllowedOnlyForFriends:
					ProcessEditMapAllowedOnlyForFriends(renterId);
					break;
			}
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UserInputServiceOnDigStop()
		{
			StopDig();
		}

		private void UserInputServiceOnEButtonPressed()
		{
			HUDController.ShowInventory();
		}

		private void UserInputServiceOnEscapePressed()
		{
			HUDController.ProcessEscapePressed();
		}

		private void UserInputServiceOnF1ButtonPressed()
		{
			HUDController.ToggleControlsHelp();
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UserInputServiceOnF2ButtonPressed()
		{
			HUDController.ToggleStore();
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UserInputServiceOnFlyModeSet(bool isFlying)
		{
			PlayerController.FlyModeSet(isFlying);
		}

		private void UserInputServiceOnHButtonPressed()
		{
			HUDController.UpdateChatMessageWindowState(true);
		}

		private void UserInputServiceOnScrolled(float value)
		{
			HUDController.ScrollChat(value);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UserInputServiceOnSelect(bool state, Vector2 fingerPosition)
		{
			if (CheckOnEntityClicked(fingerPosition))
			{
				return;
			}

			BlockInteractionController.HighlightBlock(state, fingerPosition);
		}

		private void UserInputServiceOnSneakModeSet(bool isSneak)
		{
			if (DeviceInfo.IsStandalone)
			{
				HUDController.SetSneakMode(isSneak);
			}

			PlayerController.SetSneakMode(isSneak);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UserInputServiceOnTButtonPressed()
		{
			HUDController.ShowChatWindow();
		}

		private void UserInputServiceOnZoom(bool isZoomIn)
		{
			SLogger.Log(SLogger.LogComponents.FingerGestures,
				() => "UserInputServiceOnZoom - isZoomIn: " + isZoomIn);

			if (isZoomIn)
			{
				OptionsService.DecrementThirdPersonCameraDistance(false);
			}
			else
			{
				OptionsService.IncrementThirdPersonCameraDistance(false);
			}

			var notificationMessage = OptionsService.Options.EnableThirdPersonCamera
				? $"{LangResources.Options.ThirdPersonNotification} {GameConstants.ThirdCameraDistanceValues[OptionsService.Options.ThirdPersonCameraDistance]}"
				: LangResources.Options.FirstPersonNotification;
			TopNotificationService.ShowNotification(notificationMessage,
				source: TopNotificationSource.None, metaData: null, nguiFont: true, enqueue: true, sound: true, priority: true, iconPath: string.Empty,
				notificationLevel: NotificationLevel.Critical);
			HUDControllerOnOptionsWindowClosed(OptionsItemType.EnableThirdPersonCamera | OptionsItemType.ThirdPersonCameraDistance);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected void CheckCollidePlayerWithInteractiveBlocks(bool forceActivate = false)
		{
			if (PlayerController.ServerPositionBoundingBox.Equals(PlayerController.BoundingBox) && !forceActivate)
			{
				return;
			}

			var serverBlockCollirders = EntityInteractionService.GetBlocksWithinAABB(PlayerController.ServerPositionBoundingBox);
			var localBlockColliders = EntityInteractionService.GetBlocksWithinAABB(PlayerController.BoundingBox);
			var blockCollidersToUpdate = forceActivate ? localBlockColliders : localBlockColliders.Except(serverBlockCollirders).ToList();
			
			BlockInteractionController.UpdateCollidedBlocksWithPlayer(blockCollidersToUpdate);
		}

		protected virtual bool CheckOnEntityClicked(Vector2 fingerPosition, bool sendAction = false)
		{
			var entity = EntityInteractionService.FindEntityInteraction(fingerPosition);
			if (!sendAction)
			{
				return entity != null && !entity.Dead;
			}
			if (entity == null || entity.Dead)
			{
				if (!Map.GetChunk(PlayerController.ChunkPosition).IsStub && !PlayerController.RangeWeaponIsCharging)
				{
					ProcessActionService.HandAction(ActionType.Click);
				}
				return false;
			}

			if (PlayerController.AttackTickElapsed)
			{
				var currentPlayerChunk = Map.GetChunk(PlayerController.ChunkPosition);
				PlayerController.AttackAnimation();

				IEnemyView enemyView;
				if (PlayerController.CanAttackEnemy && EntityPoolService.Enemies.TryGetValue(entity.Id, out enemyView))
				{
					TryToHitEnemy(enemyView, currentPlayerChunk, entity);
				}
				else if (entity.Id < 0 && entity.CanBeAttacked(currentPlayerChunk.AttackMobsAllowed))
				{
					TryToHitMob(entity);
				}
				else if (entity is ITraderEntity)
				{
					TraderEntityClicked(((ITraderEntity)entity).ShopId);
				}

				PlayerController.ResetAttackTicks();
			}
			return true;
		}

		protected void ClearViewStacks()
		{
			_modalViewStack.Clear();
			_viewStack.Clear();
		}

		protected void GoToCreativeMode()
		{
			LeaveMap();
			OnGoToCreative();
		}

		protected bool HasGoToCreativeSubscribers()
		{
			return GoToCreative != null;
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		[SuppressMessage("ReSharper", "UnusedParameter.Local")]
		protected virtual void HighlightOtherPlayersInAttackingRange(List<ILivingMapEntity> enemiesList, IChunk chunk)
		{
		}

		protected void InitializePlayerInventory(pInventory inventory, List<int> hotbar)
		{
			PlayerController.Initialize(GameType);
			InitInventory(hotbar, inventory?.item_stacks);
		}

		protected void InitializePlayerMapPosition(pMapPosition pMapPosition)
		{
			PlayerController.SetPosition(Chunk.ToWorldPosition(pMapPosition));
			PlayerController.SetRotation(pMapPosition.pitch, pMapPosition.yaw);
			UserInputService.InitializeRotationAngle(new Vector2(pMapPosition.pitch, pMapPosition.yaw));
		}

		protected void InitInventory(List<int> hotbar, List<pItemStack> itemStacks = null)
		{
			if (itemStacks != null)
			{
				var itemStackArray = new ItemStack[itemStacks.Count];
				for (var i = 0; i < itemStacks.Count; i++)
				{
					itemStackArray[i] = itemStacks[i].item.type == 0
						? ItemStack.Empty
						: ItemStackFactory.CreateItemStack(itemStacks[i]);
				}

				PlayerController.InventoryController.Init(hotbar, itemStackArray);
			}
			else
			{
				PlayerController.InventoryController.Init(hotbar, null);
			}
		}

		[SuppressMessage("ReSharper", "UnusedParameter.Local")]
		protected virtual void ProcessAttemptToEditRentedChunk(long renterId)
		{
			SLogger.LogError("This method shouldn't be called in anything except Creative mode");
		}

		protected void SelectHandSlot(pPlayer playerInfo)
		{
			PlayerController.SetCurrentItemSlot(playerInfo.hand_slot, true);
			HUDController.UpdateAndSelectHotBarSlot(playerInfo.hand_slot, true);
		}

		protected void SetChunkRentabilityType(IChunk chunk)
		{
			if (chunk == null ||
				chunk.IsDisposed ||
				chunk.IsStub)
			{
				return;
			}

			if (chunk.RenterId == Account.PlayerId && chunk.RentLeftTime > 0)
			{
				chunk.RentStatus = ChunkRentStatus.RentedByCurrentPlayer;
			}
			else if (chunk.IsRentable)
			{
				if (chunk.RenterId != Account.PlayerId && chunk.RentLeftTime > 0)
				{
					chunk.RentStatus = ChunkRentStatus.RentedByOtherPlayer;
				}
				else
				{
					chunk.RentStatus = ChunkRentStatus.AvailableForRent;
				}
			}
			else
			{
				chunk.RentStatus = chunk.IsSpawnChunk
					? ChunkRentStatus.SpawnZone
					: ChunkRentStatus.NonRentable;
			}
		}

		protected void SetControlsState(bool state)
		{
			if (state)
			{
				UserInputService.Enable();
				HUDController.Show(false);
			}
			else
			{
				HUDController.Close();
				UserInputService.Disable();
			}
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void ShowModifyRentedChunkRestrictionDialog()
		{
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void SubscribeMultiplayerEvents()
		{
			TeleportService.TeleportSucceeded += TeleportServiceOnTeleportSucceeded;
			TeleportService.TeleportFailed += TeleportServiceOnTeleportFailed;
			ProcessEventService.MapRejoined += ProcessEventServiceOnMapRejoined;
			ProcessEventService.LeaveMapFailed += ProcessEventServiceOnLeaveMapFailed;
			ProcessEventService.NotificationMessage += ProcessEventServiceOnNotificationMessage;
			ProcessEventService.ActionFailed += ProcessEventServiceOnActionFailed;
			ProcessEventService.PutBlockFailedEvent += ProcessEventServiceOnPutBlockFailedEvent;
			ProcessEventService.RestoreSessionFailed += OnRestoreSessionFailed;
			ProcessEventService.RewardActivitySucceeded += ProcessEventServiceOnRewardActivitySucceeded;
			_pingController.BadConnectionStateChanged += HUDController.SetBadConnectionSpriteState;
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void TeleportToFriend(UserInfo userInfo)
		{
			LeaveMap();
			OnGameQuit(userInfo);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void TeleportToPlayer(long playerId, bool showDialog)
		{
			LastTeleportAction = () =>
			{
				TeleportService.TeleportToPlayer(playerId, IgnoreTimeLimit);
				IgnoreTimeLimit = false;
			};
			LastTeleportAction();
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		[SuppressMessage("ReSharper", "UnusedParameter.Local")]
		protected virtual void TraderEntityClicked(int shopId)
		{
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UpdatePlayerInfo(pPlayer playerInfo)
		{
			var homePoint = GetHomePointWorldPosition(playerInfo);
			MapController.SetHomePoint(homePoint);
		}

		[SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
		protected virtual void UpdatePositionInfo(Vector2i chunkPosition, float yaw, Vector3 localPosition, bool changedBlock = true)
		{
			var rentStatus = Map.GetChunk(chunkPosition).RentStatus;
			var centralMapChunkPosition = Map.CentralChunk;
			SLogger.Log(SLogger.LogComponents.Map, () => "Map.CentralChunk: " + centralMapChunkPosition);
			HUDController.UpdatePositionInfo(yaw,
				centralMapChunkPosition,
				chunkPosition,
				(Vector3i)localPosition,
				rentStatus,
				changedBlock);
			if (!changedBlock) // no need to change rent status
			{
				return;
			}

			if (ToolsService.GameMode == GameMode.Multiplayer)
			{
				var editMapAccess = Map.GetMapEditPermission(PlayerController.Id,
                    FriendshipService.GetFriendshipStatus(Map.RoomOwnerId)) != ProcessBlockResult.Success;
				HUDController.UpdateHUDColor(rentStatus, Map.IsOwnedRoom, editMapAccess);
			}
		}

		private void ActivatePlayerAfterRewardedAdsClose()
		{
			if (HUDController.IsShown)
			{
				UserInputService.Enable();
			}
			BlockInteractionController.DigStop();
			ProcessActionService.HandAction(ActionType.HoldFinish);
			ProcessActionService.PlayerActivatedAction();
		}

		private void AddChatMessage(pPlayer pPlayer, string message)
		{
			if (!OptionsService.Options.EnableChat)
			{
				return;
			}

			if (pPlayer == null)
			{
				SLogger.LogError(SLogger.LogComponents.GUI, "pPlayer == null in AddChatMessage", true);
				return;
			}

			if (pPlayer.user == null)
			{
				SLogger.LogError(SLogger.LogComponents.GUI, "pPlayer.user == null in AddChatMessage", true);
				return;
			}

			HUDController.AddChatMessage(ChatMessageType.Message,
				pPlayer,
				pPlayer.user.nickname,
				message,
				MessageSpriteType.None,
				pPlayer.user.language);
		}

		private void ChangeViewDistance()
		{
			MapController.SetLookRadius(OptionsService.Options.ChunkletLookRadius);
			MapController.Rebuild();
			MapController.CheckWhetherNearbyChunksAreMine();
			EnvironmentController.ChangeEnvironment(true);
		}

		private void EnableRenderers(bool state)
		{
			EntityPoolService.EnableEntityRenderers(state);
			EnvironmentController.EnableEnvironmentRenderers(state);
			ParticleGeneratorService.EnableRenderers(state);
			PlayerController.SetHandItemVisible(state);

			if (state)
			{
				ParticleGeneratorService.Activate();
			}
			else
			{
				ParticleGeneratorService.Deactivate();
			}

			MapController.EnableChunkletsRenderer(state);

			GPCModule.ProcessHUDStateChange(state);
		}

		private void FinishInitialBuild()
		{
			if (IsNotInitialChunksLoadedAdsClosed)
			{
				return;
			}
			SLogger.Log(SLogger.LogComponents.Teleport, () => "FinishInitialBuild: _waitForAdsShown = false");
			_isAdsClosed = false;
			_waitForAdsClosed = false;
			_waitForAdsShown = false;
			ThreadController.AddTaskToMainThread(() =>
			{
				HUDController.Show(true);
				UserInputService.ShowView();
				_audioListenerService.SwitchToGameListener();
				ProcessEventService.ChatMessageReceived += ProcessEventServiceOnChatMessageReceived;
				ProcessEventService.ChatFailedEventReceived += ProcessEventServiceOnChatFailedEventReceived;
				EnvironmentController.ChangeEnvironment(false);
				UpdatePositionInfo(PlayerController.ChunkPosition, PlayerController.CurrentRotationY, Chunk.ToLocalPosition(PlayerController.Position));
			}, false, Planet.Enums.Thread.TaskType.Default);
		}

		private void FinishTeleport()
		{
			if (!_allChunksLoaded || _waitForAdsClosed && !_isAdsClosed)
			{
				return;
			}
			SLogger.Log(SLogger.LogComponents.Teleport, () => "FinishTeleport: _waitForAdsClosed " + _waitForAdsClosed);
			_isAdsClosed = false;
			_waitForAdsClosed = false;
			_waitForAdsShown = false;
			ThreadController.AddTaskToMainThread(() =>
			{
				_audioController.Enabled = true;
				SpinnerController.Close(SpinnerPriority.None);
				MapController.RebuildChunklets();
				PlayerController.Enabled = true;
				HUDController.Show(false);
				TeleportService.AllRequestedChunksLoaded -= TeleportServiceOnAllRequestedChunksLoaded;
				TeleportService.FinishTeleport();
				ProcessActionService.PlayerActivatedAction();
			}
			, false, Planet.Enums.Thread.TaskType.Default);
		}

		private static Vector3? GetHomePointWorldPosition(pPlayer playerInfo)
		{
			return playerInfo.home != null ? Chunk.ToWorldPosition(playerInfo.home) : (Vector3?)null;
		}

		private void HighlightEnemies()
		{
			var currentPlayerChunk = Map.GetChunk(PlayerController.ChunkPosition);
			var enemiesList = EntityInteractionService.GetEnemiesWithinAttackingZone();

			HighlightOtherPlayersInAttackingRange(enemiesList, currentPlayerChunk);
			HighlightMobsInAttackingRange(enemiesList, currentPlayerChunk);
		}

		private void HighlightMobsInAttackingRange(List<ILivingMapEntity> enemiesList, IChunk chunk)
		{
			foreach (var mapEntity in EntityPoolService.MapEntities.Values)
			{
				var mob = mapEntity as IMobEntityView;
				if (mob == null)
				{
					continue;
				}
				mob.SetHighlight(enemiesList.Contains(mob.Mob) && PlayerController.IsAlive && mob.Mob.CanBeAttacked(chunk.AttackMobsAllowed),
					PlayerController.HighlightSize);
			}
		}

		private void InitializeMapController()
		{
			MapController.PreCalculateBlockPosArray();

			// If the world is border map - we need to provide correct offset
			if (Map.MapSize > 0)
			{
				var mapCenterPosition = ToolsService.CoordinatesOffsetService.ApplyOffset(Vector2i.Zero);
				var worldSizeOffset = Vector2i.One * (-Map.MapSize / 2);
				var mapCenterPositionOffset = Vector2i.One * (Map.MapSize / 2 - 1);
				MapController.SetBounds(new Bounds2i(mapCenterPosition + worldSizeOffset, mapCenterPosition + mapCenterPositionOffset));
			}
			else
			{
				MapController.SetBounds(null);
			}
		}

		private void OnGameQuit(UserInfo userInfo)
		{
			var handler = GameQuit;
			if (handler != null)
			{
				handler(userInfo);
			}
		}

		private void OnGoToCreative()
		{
			var handler = GoToCreative;
			if (handler != null)
			{
				handler();
			}
		}

		private void ProcessEditChunkRentedByOtherUser(long? renterId)
		{
			if (renterId != null)
			{
				ProcessAttemptToEditRentedChunk((long)renterId);
			}
			else
			{
				ShowModifyRentedChunkRestrictionDialog();
			}
		}

		private void ProcessEditMapAllowedOnlyForFriends(long? renterId)
		{
			if (renterId != null)
			{
				ProcessAttemptToEditRentedChunk((long)renterId);
			}
			else
			{
				ShowEditMapForbiddenMessage();
			}
		}

		private void ResetTeleportAction()
		{
			IgnoreTimeLimit = false;
			LastTeleportAction = null;
		}

		private void RestoreLookRadius()
		{
			if (TeleportToFriendId != 0)
			{
				TeleportToFriendId = 0;
				OptionsService.SetChunkletLookRadius(_originalChunkletLookRadius);
				_originalChunkletLookRadius = 0;
				ChangeViewDistance();
			}
		}

		private void ScheduleShowFullscreenAd()
		{
			if (_adsManager.IsFullscreenAdCachedForLocation(LocationType.Loading) &&
				!_adsManager.SkipDisplayingFullscreenAd && !_waitForAdsShown)
			{
				DelayedStartLauncher.PerformAction(() =>
				{
					if (_allChunksLoaded)
					{
						return;
					}

					_adsManager.ShowFullscreenAd(LocationType.Loading, false);
					_waitForAdsShown = true;
					SLogger.Log(SLogger.LogComponents.Teleport, () => "ScheduleShowFullscreenAd: _waitForAdsShown = true");
				},
				1, true, false);
			}

			_adsManager.SkipDisplayingFullscreenAd = false;
		}

		private void ShowEditMapForbiddenMessage()
		{
			HUDController.AddSystemMessage(LangResources.Messages.EditMapForbidden, SystemMessagesType.Warning);
		}

		private void ShowHomePointInSpawnZoneMessage()
		{
			TopNotificationService.ShowNotification(
				LangResources.ActionErrors.HomePointInSpawnZone,
				source: TopNotificationSource.None, metaData: null, nguiFont: true, enqueue: false, sound: true, priority: false,
				iconPath: string.Empty, notificationLevel: NotificationLevel.Critical
			);
		}

		private void ShowNewRespawnPointNotification(Vector3? homePoint)
		{
			if (!homePoint.HasValue)
			{
				return;
			}

			if (Map.HomePoint.HasValue)
			{
				if (Map.HomePoint.Value == homePoint.Value)
				{
					return;
				}
			}

			TopNotificationService.ShowNotification(LangResources.Messages.NewRespawnPoint,
				source: TopNotificationSource.None, metaData: null, nguiFont: true, enqueue: true, sound: true, priority: true, iconPath: string.Empty,
				notificationLevel: NotificationLevel.Critical);
		}

		//This method should not be virtual
		private void StartGameInitialization(pPlayer pPlayer)
		{
			_pMyPlayer = pPlayer;
			ToolsService.ApplicationStateManager.SetState(ApplicationState.OnMap);
			_pMyPlayer.user.nickname = OptionsService.Options.Nickname;

			if (pPlayer.max_jump_heightSpecified)
			{
				PlayerController.JumpVelocity =
					UnityEngine.MathU.Sqrt(2 * -ToolsService.SetupProtocolSettings.GravityAcceleration * pPlayer.max_jump_height);
				PlayerController.MaxJumpHeight = pPlayer.max_jump_height;
			}

#if !UNITY_WEBGL
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
#endif

			MapController.SetLookRadius(OptionsService.Options.ChunkletLookRadius);
			EntityPoolService.Initialize();
			InitializePlayerMapPosition(pPlayer.position);
			MapController.Initialize(pPlayer.position, OptionsService.Options.MaxChunkletRadius);
			MapController.SetSpawnZoneHighlightingEnabled(SpawnZoneHighlightingEnabled);
			MapController.AllRequestedChunksLoaded += MapControllerOnAllRequestedChunksLoaded;
			PlayerController.MoveActionIntervalMilliseconds = ToolsService.SetupProtocolSettings.MoveActionIntervalMilliseconds;
			UpdatePlayerInfo(pPlayer);
			HUDController.SetIsOwnedRoom(Map.IsOwnedRoom);
		}

		private void StopDig()
		{
			if (_processingDigStop)
			{
				if (PlayerController.IsAlive)
				{
					ProcessActionService.HandAction(ActionType.HoldFinish);
				}

				_processingDigStop = false;
			}
		}

		private void Subscribe()
		{
			UserInputService.EscapePressed += UserInputServiceOnEscapePressed;
			UserInputService.Move += PlayerController.Move;
			UserInputService.SneakModeSet += UserInputServiceOnSneakModeSet;
			UserInputService.Look += PlayerController.Look;
			UserInputService.FlyUp += PlayerController.FlyUp;
			UserInputService.FlyModeSet += UserInputServiceOnFlyModeSet;
			UserInputService.FlyDown += PlayerController.FlyDown;
			UserInputService.DigStart += UserInputServiceOnDigStart;
			UserInputService.Dig += UserInputServiceOnDig;
			UserInputService.DigStop += BlockInteractionController.DigStop;
			UserInputService.DigStop += UserInputServiceOnDigStop;
			UserInputService.Select += UserInputServiceOnSelect;
			UserInputService.Build += UserInputServiceOnBuild;
			UserInputService.Zoom += UserInputServiceOnZoom;
			PlayerController.TransformChanged += PlayerControllerOnTransformChanged;
			PlayerController.CameraPositionChange += PlayerControllerOnCameraPositionChanged;
			ProcessEventService.BulkBlockUpdates += ProcessEventServiceOnBulkBlockUpdates;
			ProcessEventService.UseBlockFailed += ProcessEventServiceOnUseBlockFailed;
			ProcessEventService.ModifiedBlock += ProcessEventServiceOnModifiedBlock;
			ProcessEventService.SubscribeChunksFailed += ProcessEventServiceOnSubscribeChunksFailed;
			ProcessEventService.PlayerMoveFailedReceived += ProcessEventServiceOnPlayerMoveFailedReceived;
			ProcessEventService.PositionChangedEventReceived += ProcessEventServiceOnPositionChangedEventReceived;
			ProcessEventService.PlayerListEvent += ProcessEventServiceOnPlayerListEvent;
			ProcessEventService.MyPlayerUpdated += ProcessEventServiceOnMyPlayerUpdated;
			ProcessEventService.WeatherUpdated += ProcessEventServiceOnWeatherUpdated;
			MapController.InitialBuildChunksCompleted += MapControllerOnInitialBuildChunksCompleted;
			MapController.DisposedChunk += MapControllerOnDisposedChunk;
			BlockInteractionController.DigFinished += UserInputService.FinishDig;
			BlockInteractionController.DigFinished += BlockInteractionControllerOnDigFinished;
			BlockInteractionController.Selected += BlockInteractionControllerOnSelected;
			BlockInteractionController.DigStarted += BlockInteractionControllerOnDigStarted;
			BlockInteractionController.OpenEntity += BlockInteractionControllerOnOpenEntity;
			HUDController.OptionsWindowClosed += HUDControllerOnOptionsWindowClosed;
			HUDController.RequestPlayersList += HUDControllerOnRequestPlayersList;
			OptionsService.ChangeSkinSucceeded += OptionsServiceOnChangeSkinSucceeded;
			_adsManager.FullscreenAdDisplayed += AdsManagerOnFullscreenAdDisplayed;
			_rewardService.ActionSucceeded += RewardServiceOnActionSucceeded;
			_rewardService.ActionFailed += RewardServiceOnActionFailed;
			_rewardService.RewardedAdDisplayed += RewardServiceOnRewardedAdDisplayed;
			PlayerController.HotbarChanged += PlayerControllerOnHotbarChanged;

			ProcessEventService.JoinMapSucceeded += ProcessEventServiceOnJoinMapSucceeded;
			ProcessEventService.JoinMapFailed += ProcessEventServiceOnJoinMapFailed;
			ProcessEventService.RoomUpdated += ProcessEventServiceRoomUpdated;
			ProcessEventService.FixedPartOfDateUpdated += ProcessEventServiceOnFixedPartOfDateUpdated;
			ProcessEventService.BlockEntityUpdated += ProcessEventServiceOnBlockEntityUpdated;
			MapController.MaxChunksCountExceeded += MapControllerOnMaxChunksCountExceeded;
			MapController.UpdatedChunkMetadata += MapControllerOnUpdatedChunkMetadata;
			MapController.ProgressBarValueChanged += MapControllerOnProgressBarValueChanged;
			MapController.ChunkReady += MapControllerOnChunkReady;
			HUDController.QuitMenuItemPressed += HUDControllerOnQuitMenuItemPressed;
			HUDController.ChatMessageSent += HUDControllerOnChatMessageSent;
			HUDController.MediaShareActionPerformed += HUDControllerOnMediaShareActionPerformed;
			HUDController.UserInputStateChanged += HudControllerOnUserInputStateChanged;
			HUDController.Ready += HUDControllerOnReady;
			HUDController.ToolButtonClicked += HudControllerOnToolButtonClicked;
			HUDController.TeleportToPlayer += HUDControllerOnTeleportToPlayer;
			HUDController.InputWindowClosed += HudControllerOnInputWindowClosed;
			HUDController.InviteUserSelected += HUDControllerOnInviteUserSelected;
			HUDController.ConnectionRequiredViewClosed += HUDControllerOnConnectionRequiredViewClosed;
			HUDController.ConnectionRequiredViewShown += HUDControllerOnConnectionRequiredViewShown;
			HUDController.MainViewsStateChanged += HudControllerOnMainViewsStateChanged;
			ProgressBarController.CancelButtonClicked += ProgressBarControllerOnClosed;
			BlockInteractionController.BlockDestroyed += BlockInteractionControllerOnBlockDestroyed;
			_mediaShareService.PrepareForScreenshotTaken += MediaShareServiceOnPrepareForScreenshotTaken;
			_mediaShareService.ScreenshotTaken += MediaShareServiceOnScreenshotTaken;

			ToolsService.TimeController.SubscribeToTicksCustom(HighlightEnemies, 10);

			_allInitialChunksLoaded = false;
			_isAdsClosed = false;
		}

		private void SubscribeChunksAfterRejoin(List<Vector2i> chunkPositions)
		{
			if (TeleportService.IsTeleporting)
			{
				TeleportService.ForceSubscribe(() =>
				{
					TeleportService.AllRequestedChunksLoaded += TeleportServiceOnAllRequestedChunksLoaded;
				});
				MapController.SkipSubscriptionChunks = false;
			}
			MapController.SyncChunkPositionsFiltered(chunkPositions, true, false);
		}

		private void TeleportToFriend()
		{
			HUDController.Close();
			IgnoreTimeLimit = true;
			TeleportToPlayer(TeleportToFriendId, false);
		}

		private void TryToHitEnemy(IEnemyView enemyView, IChunk chunk, ILivingMapEntity entity)
		{
			if (enemyView.Enemy.IsFriend)
			{
				HUDController.AddSystemMessage(LangResources.Friendship.DisallowFriendlyAttack, SystemMessagesType.Warning);
				return;
			}

			if (chunk.PermitsPvp && Map.GetChunk(entity.ServerChunkPosition).PermitsPvp)
			{
				ProcessActionService.HitEntityAction(entity.Id, entity.ServerChunkPosition);
			}
			else if (Map.GetChunk(entity.ServerChunkPosition).IsSpawnChunk)
			{
				HUDController.AddSystemMessage(LangResources.Messages.HitPlayerInSpawnZone, SystemMessagesType.Warning);
			}
			else
			{
				HUDController.AddSystemMessage(LangResources.Messages.CannotHitPlayer, SystemMessagesType.Warning);
			}
		}

		private void TryToHitMob(ILivingMapEntity entity)
		{
			switch (((IMobEntity)entity).ApplyItemStack(PlayerController.CurrentItem))
			{
				case ApplyItemStackResult.Hit:
					ProcessActionService.HitEntityAction(entity.Id, entity.ServerChunkPosition);
					break;
				case ApplyItemStackResult.Apply:
					ProcessActionService.ApplyItemToEntityAction(entity.Id, entity.ServerChunkPosition,
						PlayerController.CurrentItem.ToPItem());
					break;
				case ApplyItemStackResult.SendCommand:
					ProcessActionService.EntityCommandAction(entity.Id, entity.ServerChunkPosition);
					break;
				case ApplyItemStackResult.Ignore:
					// Ignore
					break;
			}
		}

		private void UpdateEntityLight()
		{
			ThreadController.AddTaskToMainThread(EntityPoolService.UpdateEntityLight, false, Planet.Enums.Thread.TaskType.Default);
		}

		private void UpdateOffset(pChunkPosition chunkPosition)
		{
			var offsetService = ToolsService.CoordinatesOffsetService;
			var oldMapBounds = new Bounds2i(Vector2i.Zero, 0);
			if (Map.MapBounds.HasValue)
			{
				oldMapBounds = offsetService.RemoveOffset(Map.MapBounds.Value);
			}

			offsetService.Reset();
			offsetService.Initialize(chunkPosition);

			if (Map.MapBounds.HasValue)
			{
				Map.MapBounds = offsetService.ApplyOffset(oldMapBounds);
			}
		}

		private void UserInputServiceOnTabButtonPressed()
		{
			HUDController.TogglePlayersListWindow();
		}

		private void UserInputServiceOnFButtonPressed()
		{
			HUDController.ToggleFriendsListWindow();
		}
	}
}
