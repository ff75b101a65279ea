/*
 * Drives the options screen. It forwards clicks and slider moves from the options view to the
 * options service, and reports which settings changed when the screen closes. Show takes a
 * snapshot of every stored preference, and the closing override compares the saved values against
 * it to build a combined OptionsItemType flag set for the Closed event. Clicks that need more
 * input open dialog, input or message windows from the windows service, and each opener subscribes
 * a one-shot Closed handler that unsubscribes itself first, so these windows chain into small
 * multi-step flows. Parental control keeps its progress in a stored confirmation code: 0 means not
 * registered, int.MaxValue means confirmed, and any other value is a code still awaiting
 * confirmation.
 */
using Planet.Controller.Audio;
using Planet.Controller.MultipleInputWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Spinner;
using Planet.Controller.Store;
using Planet.Controller.Store.SkinList;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Model.Store;
using Planet.Model.View.Windows;
using Planet.Scripts.Enums.View;
using Planet.Service.Configuration;
using Planet.Service.Friendship;
using Planet.Service.Mail;
using Planet.Service.ModalWindowsService;
using Planet.Service.Options;
using Planet.Tools;
using Planet.View;
using Planet.View.Shared.Options;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Zenject;
using Zenjector.Interface;

namespace Planet.Controller.Shared.Options
{
	/// <summary>
	/// Holds per-screen state between Show and close: the preference snapshot, the pending
	/// parental-control email and code, the form contents kept across error messages, and the flags
	/// for handing off from the skin list to the store.
	/// </summary>
	public class OptionsController: InteractableViewController,
	                                IOptionsController
	{
		private readonly IAudioController _audioController;
		private readonly IConfigurationService _configurationService;
		private readonly IFriendshipService _friendshipService;
		private readonly IMailService _mailService;
		private readonly IOptionsService _optionsService;
		private readonly ISpinnerController _spinnerController;
		/// <summary>
		/// Resolved only when .Value is first read, which happens only in the hand-off from the
		/// skin list to the store.
		/// </summary>
		private readonly LazyInject<IStoreController> _storeController;
		private readonly IOptionsView _view;
		private readonly IWindowsService _windowsService;

		/// <summary>
		/// Snapshot of the non-null preference values taken by Show. OnClosed compares against it,
		/// and RestoreDefaults clears it so that the next close reports All.
		/// </summary>
		private readonly Dictionary<OptionsItemType, object> _prevValues = new Dictionary<OptionsItemType, object>();

		/// <summary>
		/// Backing field for the lazily created SkinListController property.
		/// </summary>
		private ISkinListController _skinListController;

		protected readonly IViewControllerFactory ViewControllerFactory;
		/// <summary>
		/// In-memory code for an email change on an already confirmed account, where 0 means none
		/// is pending. Codes for an account not yet confirmed are stored through the options
		/// service instead.
		/// </summary>
		private         int                       _confirmationCode;

		/// <summary>
		/// Form contents kept between an error message and the reopened window, so the user's
		/// entries and error flags survive. Null means the next window opens blank.
		/// </summary>
		private IMultipleInputWindowViewModel _multipleInputWindowViewModel;
		/// <summary>
		/// Email address awaiting confirmation. It is saved only after the matching code is
		/// entered.
		/// </summary>
		private string                        _newEmail;

		/// <summary>
		/// True from opening the skin list until its Closed handler runs. It is passed as the
		/// second argument of Closed.
		/// </summary>
		private bool _skinListIsShowing;

		private IProductStoreItem _skinListProductStoreItem;
		/// <summary>
		/// Set when the skin list sends the user to the store, so that closing the store reopens
		/// the skin list with the chosen item.
		/// </summary>
		private bool              _skinListWasShown;

		/// <summary>
		/// Created through the factory on first use and reused afterwards.
		/// </summary>
		private ISkinListController SkinListController =>
			this._skinListController ?? (this._skinListController = this.ViewControllerFactory.CreateSkinListController());

		public OptionsController(
			IViewStack viewStack,
			IOptionsView view,
			IWindowsService windowsService,
			IOptionsService optionsService,
			IViewControllerFactory viewControllerFactory,
			IAudioController audioController,
			IAdsToolsController adsToolsController,
			IMailService mailService,
			IFriendshipService friendshipService,
			LazyInject<IStoreController> storeController,
			ISpinnerController spinnerController,
			IConfigurationService configurationService
		)
			: base(viewStack, adsToolsController, view)
		{
			this._view               = view;
			this._windowsService     = windowsService;
			this._optionsService     = optionsService;
			this.ViewControllerFactory = viewControllerFactory;
			this._audioController    = audioController;
			this._mailService        = mailService;
			this._friendshipService  = friendshipService;
			this._storeController    = storeController;
			this._spinnerController  = spinnerController;
			this._configurationService = configurationService;

			// These three subscriptions are undone in Release, so any handler added here needs a
			// matching removal there.
			this._view.ClickableOptionsItemClicked += this.ViewOnClickableOptionsItemClicked;
			this._view.SliderOptionsItemChanged += this.ViewOnSliderOptionsItemChanged;
			this._view.NamedValuesSliderOptionsItemChanged += this.ViewOnNamedValuesSliderOptionsItemChanged;

			// Lets the view adapt its items to the game modes the configuration offers.
			_view.SetOptionsSupport(_configurationService.Configuration.AvailableModes);
		}

		public event Action<OptionsItemType, bool> Closed;
		public event Action ConnectionRequired;
		public event Action NicknameClicked;
		public event Action<string, string> PasswordChanged;

		public void InitializeMultipleInputWindowViewModel()
		{
			// Clears the kept form texts and sets only the first-field error flag. Does nothing
			// when no model is kept.
			this._multipleInputWindowViewModel?.Initialize(null, null, null, MultipleInputWindowController.Errors.First);
		}

		public void Refresh()
		{
			this._view.Initialize(OptionsItemType.All);
		}

		public void ResetMultipleInputWindowViewModel()
		{
			this._multipleInputWindowViewModel = null;
		}

		public void SetCurrentGameType(GameType? gameType, bool isMapRentable = false)
		{
			GlobalGameType allowedGameModes = _configurationService.Configuration.AvailableModes;
			bool availableCreative = allowedGameModes.HasCreative();
			bool availableLegacy = allowedGameModes.HasMultiplayerSurvival();

			// Starts from defaults for the available modes, and the game-type cases below then
			// switch off what does not apply. Example: with both modes available and Survival,
			// DisableNight is enabled here and disabled again in the Survival case, while
			// EnableTutorial stays enabled.
			if (availableCreative)
			{
				_view.SetOptionsItemState(OptionsItemType.DisableNight, true);
			}

			if (availableLegacy)
			{
				_view.SetOptionsItemState(OptionsItemType.EnableTutorial, true);
			}

			this._view.SetChunkRentGroupState(allowedGameModes.HasGlobalMultiplayerCreative());

			// With no current game, only the defaults above apply.
			if (!gameType.HasValue)
			{
				return;
			}

			// Game types other than these two keep the defaults set above.
			switch (gameType.Value)
			{	
				case GameType.Survival:
					{
						_view.SetChunkRentGroupState(false);

						if (availableCreative)
						{
							_view.SetOptionsItemState(OptionsItemType.DisableNight, false);
						}

						break;
					}
				case GameType.Creative:
					{
						// In creative, the chunk-rent group follows the caller's rentable flag
						// instead of the configuration.
						_view.SetChunkRentGroupState(isMapRentable);

						if (availableLegacy)
						{
							_view.SetOptionsItemState(OptionsItemType.EnableTutorial, false);
						}

						break;
					}
			}

		}

		public void Show(bool inGame)
		{
			// Drops any kept form so that parental and password windows opened from this screen
			// start blank.
			this._multipleInputWindowViewModel = null;
			this.ShowView();
			this._view.SetInGameState(inGame);

			// Cleared before refilling because Dictionary.Add throws on a key left over from an
			// earlier Show.
			this._prevValues.Clear();

			// Tries every enum value. Items with no stored preference return null and are left out
			// of the snapshot.
			foreach (OptionsItemType optionsItemType in Enum.GetValues(typeof(OptionsItemType)))
			{
				object value = this._optionsService.Options.GetPrefByOptionsItemType(optionsItemType);

				if (value != null)
				{
					this._prevValues.Add(optionsItemType, value);
				}
			}
		}

		public void ShowAndHighlightItem(OptionsItemType itemType, bool inGame = false)
		{
			this.Show(inGame);
			this._view.HighlightItem(itemType);
		}

		public void ShowAndOpenClickableItem(bool inGame, OptionsItemType option)
		{
			this.Show(inGame);
			// Show runs first, so the snapshot is taken before the click changes a value.
			this.ViewOnClickableOptionsItemClicked(option);
		}

		public void ShowAndSelectGroup(OptionsGroupType groupType, bool inGame = true)
		{
			this.Show(inGame);
			this._view.SelectGroup(groupType);
		}

		public void ShowUserAuthPasswordInputWindow()
		{
			this._windowsService.MultipleInputWindowController.ShowUserAuthPasswordInput(this
				._multipleInputWindowViewModel);
			// Subscribed after showing. The handler removes itself on the first close.
			this._windowsService.MultipleInputWindowController.Closed += this.UserAuthPasswordInputWindowControllerOnClosed;
		}

		public override IList<IReleasable> Release()
		{
			// Unsubscribes the view events added in the constructor before the base class releases
			// the rest.
			this._view.ClickableOptionsItemClicked -= this.ViewOnClickableOptionsItemClicked;
			this._view.SliderOptionsItemChanged -= this.ViewOnSliderOptionsItemChanged;
			this._view.NamedValuesSliderOptionsItemChanged -= this.ViewOnNamedValuesSliderOptionsItemChanged;
			return base.Release();
		}

		private void DeletePrivateChatHistoryDialogWindowControllerOnClosed(WindowButtonType type)
		{
			// Each Closed handler unsubscribes before acting, so it runs once for each opening
			// even when the same window controller is reused.
			this._windowsService.DialogWindowController.Closed -=
				this.DeletePrivateChatHistoryDialogWindowControllerOnClosed;

			if (type == WindowButtonType.Positive)
			{
				this._friendshipService.DeleteHistory();
			}
		}

		private void InputWindowControllerAverageFPSIntervalOnClosed(WindowButtonType windowButtonType, string interval)
		{
			// Runs for any button. An empty field sets the interval to 0, other text is parsed as
			// an integer, and the view is rebuilt to show the new value.
			this._windowsService.InputWindowController.Closed -= this.InputWindowControllerAverageFPSIntervalOnClosed;

			int value = 0;

			if (interval != string.Empty)
			{
				value = int.Parse(interval);
			}

			this._optionsService.SetAverageFPSInterval(value);

			this._view.Initialize(OptionsItemType.All);
		}

		private void OfflineModeConnectionDialogOnClosed(WindowButtonType buttonType)
		{
			this._windowsService.DialogWindowController.Closed -= this.OfflineModeConnectionDialogOnClosed;

			// The Negative button on the offline dialog asks the owner to connect by raising
			// ConnectionRequired.
			if (buttonType == WindowButtonType.Negative)
			{
				this.OnConnectionRequired();
			}
		}

		private void RestoreDefaultsDialogWindowControllerOnClosed(WindowButtonType windowButtonType)
		{
			this._windowsService.DialogWindowController.Closed -= this.RestoreDefaultsDialogWindowControllerOnClosed;

			if (windowButtonType == WindowButtonType.Positive)
			{
				this.RestoreDefaults();
			}
		}

		private void SkinListControllerOnClosed(bool goToStore, IProductStoreItem productStoreItem)
		{
			if (goToStore)
			{
				this._skinListProductStoreItem = productStoreItem;

				// Items with a cost above zero go straight to purchase with that cost. Free items,
				// items without a cost and a null item just open the in-app store.
				if (productStoreItem != null && productStoreItem.Cost.HasValue && productStoreItem.Cost.Value > 0)
				{
					this._storeController.Value.ShowAndPurchaseInApp(productStoreItem.Cost.Value);
				}
				else
				{
					this._storeController.Value.ShowInAppStore(true);
				}

				// On this path the skin list's Closed subscription stays in place, so the list
				// reopened after the store reports back to this handler again.
				this._storeController.Value.Closed += this.StoreControllerOnClosed;
				this._skinListWasShown = true;
			}
			else
			{
				// Closing without going to the store ends the skin list's subscription.
				this.SkinListController.Closed -= this.SkinListControllerOnClosed;
			}

			// Cleared on both paths, so OnClosed reports the skin list as not showing.
			this._skinListIsShowing = false;
		}

		private void StoreControllerOnClosed(StoreControllerActionType storeControllerActionType)
		{
			this._storeController.Value.Closed -= this.StoreControllerOnClosed;

			// Other action types are only logged. The skin list still reopens below.
			if (storeControllerActionType != StoreControllerActionType.Close)
			{
				SLogger.LogWarning(() => $"Such StoreControllerActionType {storeControllerActionType}");
			}

			if (this._skinListWasShown)
			{
				// Reopens the skin list with the item that led to the store, then clears the
				// hand-off state so a later store close does not reopen it.
				this.SkinListController.ShowAndBuyItem(this._skinListProductStoreItem);
				this._skinListProductStoreItem = null;
				this._skinListWasShown = false;
			}
		}

		private void ViewOnClickableOptionsItemClicked(OptionsItemType clickableOptionsItemType)
		{
			this._audioController.PlayButtonClick();
			// Group buttons are shown after the click unless a case below clears this flag.
			bool isShowOptionsGroupType = true;

			switch (clickableOptionsItemType)
			{
				case OptionsItemType.Nickname:
					this.OnNicknameClicked();
					break;
				case OptionsItemType.UserAuthPassword:
					this.ShowUserAuthPasswordInputWindow();
					break;
				case OptionsItemType.Skin:
					this.ShowSkinList();
					break;
				case OptionsItemType.EnableSound:
					// Toggles the volume between 0.3 and 0. The check below reads the state after
					// the change and stops playing sounds when sound is now off.
					this._optionsService.SetSoundVolume(!this._optionsService.Options.IsSoundEnabled ? 0.3f : 0.0f);
					if (!this._optionsService.Options.IsSoundEnabled)
					{
						this._audioController.StopSounds();
					}
					break;
				case OptionsItemType.EnableClouds:
					this._optionsService.SetEnableClouds(!this._optionsService.Options.EnableClouds);
					break;
				case OptionsItemType.FancyGraphics:
					this._optionsService.SetFancyGraphics(!this._optionsService.Options.FancyGraphics);
					break;
				case OptionsItemType.DisableNight:
					this._optionsService.SetDisableNight(!this._optionsService.Options.DisableNight);
					break;
				case OptionsItemType.InvertYAxis:
					this._optionsService.SetInvertYAxis(!this._optionsService.Options.InvertYAxis);
					break;
				case OptionsItemType.SplitControls:
					this._optionsService.SetIsSplitControlMode(!this._optionsService.Options.IsSplitControlMode);
					break;
				case OptionsItemType.HorizontalMovementMode:
					this._optionsService.SetHorizontalMovementMode(!this._optionsService.Options.HorizontalMovementMode);
					break;
				case OptionsItemType.HideMovePad:
					this._optionsService.SetHideMovePad(!this._optionsService.Options.HideMovePad);
					break;
				case OptionsItemType.EnableTutorial:
					this._optionsService.SetTutorialEnabled(!this._optionsService.Options.TutorialEnabled);
					break;
				case OptionsItemType.DefaultTexture:
					this._optionsService.SetTexturePack(TexturePack.Default);
					break;
				case OptionsItemType.MedievalTexture:
					this._optionsService.SetTexturePack(TexturePack.Medieval);
					break;
				case OptionsItemType.ModernTexture:
					this._optionsService.SetTexturePack(TexturePack.Modern);
					break;
				case OptionsItemType.TechnologyTexture:
					this._optionsService.SetTexturePack(TexturePack.Technology);
					break;
				case OptionsItemType.TronTexture:
					this._optionsService.SetTexturePack(TexturePack.Tron);
					break;
				case OptionsItemType.EnableNotifications:
					this._optionsService.SetIsNotificationEnabled(!this._optionsService.Options.IsNotificationEnabled);
					break;
				case OptionsItemType.EnableAutoHighlightMyChunks:
					this._optionsService
					    .SetEnableAutoHighlightMyChunks(!this._optionsService.Options.EnableAutoHighlightMyChunks);
					break;
				case OptionsItemType.EnableThirdPersonCamera:
					this._optionsService.SetEnableThirdPersonCamera(!this._optionsService.Options.EnableThirdPersonCamera);
					break;
				case OptionsItemType.ParentalControl:
					{
						// The stored code selects the step. With 0 a new registration starts,
						// int.MaxValue asks for the existing password, and any other value means a
						// code was sent but not yet confirmed.
						int status = this._optionsService.Options.ParentalControlConfirmationCode;

						if (status == 0)
						{
							this.ShowParentalControlRegistrationWindow();
						}
						else if (status == int.MaxValue)
						{
							this.ShowParentalControlPasswordInput();
						}
						else
						{
							this.ShowEmailConfirmationInput();
						}

						break;
					}
				case OptionsItemType.EnableChat:
					isShowOptionsGroupType = false;
					this._optionsService.SetEnableChat(!this._optionsService.Options.EnableChat);
					// The delete-history prompt appears only when chat was just turned off and a
					// history exists. The answer goes to the delete-history dialog handler.
					if (!this._optionsService.Options.EnableChat && this._friendshipService.HistoryExists)
					{
						this._windowsService.DialogWindowController.ShowDeletePrivateChatHistory();
						this._windowsService.DialogWindowController.Closed += this.DeletePrivateChatHistoryDialogWindowControllerOnClosed;
					}
					break;
				case OptionsItemType.ParentalControlPassword:
					isShowOptionsGroupType = false;
					this.ShowNewParentalControlPasswordInputWindow();
					break;
				case OptionsItemType.ParentalControlEmail:
					isShowOptionsGroupType = false;
					this.ShowNewEmailInputWindow();
					break;
				case OptionsItemType.EnableFPS:
					this._optionsService.SetEnableFPS(!this._optionsService.Options.EnableFPS);
					break;
				case OptionsItemType.AverageFPSInterval:
					this.ShowAverageFPSInputWindow();
					break;
				case OptionsItemType.RestoreDefaults:
					this._windowsService.DialogWindowController.ShowOptionsRestoreDefaultsDialogWindow();
					this._windowsService.DialogWindowController.Closed += this.RestoreDefaultsDialogWindowControllerOnClosed;
					break;
				default:
					// Unlisted item types are only logged, and the group-button state below is
					// still applied.
					SLogger.LogWarning(() => $"Unsupported ClickableOptionsItemType: {clickableOptionsItemType}");
					break;
			}

			// EnableChat, ParentalControlPassword and ParentalControlEmail hide the group buttons.
			// Every other case shows them.
			if (isShowOptionsGroupType)
			{
				this._view.ShowGroupButtons();
			}
			else
			{
				this._view.HideGroupButtons();
			}
		}

		private void ViewOnNamedValuesSliderOptionsItemChanged(OptionsItemType optionsItemType, int value)
		{
			// Values from named-value sliders are passed through unchanged as integers.
			switch (optionsItemType)
			{
				case OptionsItemType.HighlightRentedChunks:
					this._optionsService.SetHighlightRentedChunks(value);
					break;
				case OptionsItemType.ThirdPersonCameraDistance:
					this._optionsService.SetThirdPersonCameraDistance(value);
					break;
				default:
					SLogger.LogWarning(() => $"Unsupported NamedValuesSliderOptionsItem: {optionsItemType}");
					break;
			}
		}

		private void ViewOnSliderOptionsItemChanged(OptionsItemType sliderOptionsItemType, float value)
		{
			switch (sliderOptionsItemType)
			{
				case OptionsItemType.ViewDistance:
					// Maps the 0..1 slider value onto a radius starting at 2. With
					// MaxChunkletRadius 8 and a slider value of 0.5, 0.5*7+2 = 5.5, which floors
					// to 5. A value of 0 gives 2.
					this._optionsService.SetChunkletLookRadius(MathU.FloorToInt(value *
					                                                            (this._optionsService.Options.MaxChunkletRadius -
					                                                             1) + 2));
					// Sets the third-person camera option to true again after the radius change,
					// but only when it is already on.
					if (this._optionsService.Options.EnableThirdPersonCamera)
					{
						this._optionsService.SetEnableThirdPersonCamera(true);
					}
					break;
				case OptionsItemType.FieldOfView:
					// Maps the 0..1 slider value linearly onto 30..110 and floors the result, so
					// 0.5 gives 70.
					this._optionsService.SetFieldOfView(MathU.FloorToInt(MathU.Lerp(30, 110, value)));
					break;
				default:
					SLogger.LogWarning(() => $"Unsupported SliderOptionsItemType: {sliderOptionsItemType}");
					break;
			}
		}

		protected override void OnClosed()
		{
			// Saves first, then reads the current values for comparison with the snapshot.
			this._optionsService.Save();

			OptionsItemType optionsItemTypeChanged = OptionsItemType.None;
			// An empty snapshot, as after RestoreDefaults, is reported as All.
			if (this._prevValues.Count == 0)
			{
				optionsItemTypeChanged = OptionsItemType.All;
			}
			else
			{
				foreach (KeyValuePair<OptionsItemType, object> keyValuePair in this._prevValues)
				{
					// Each item whose current value no longer Equals its snapshot value is OR-ed
					// in. If only FancyGraphics changed, the result is FancyGraphics alone. With
					// no changes it stays None.
					if (!keyValuePair.Value
					                 .Equals(this._optionsService.Options.GetPrefByOptionsItemType(keyValuePair.Key)))
					{
						optionsItemTypeChanged |= keyValuePair.Key;
					}
				}
			}

			// The skin list flag tells listeners whether the screen closed while the skin list was
			// open.
			this.OnClosed(optionsItemTypeChanged, this._skinListIsShowing);
		}

		protected virtual void OnConnectionRequired()
		{
			this.ConnectionRequired?.Invoke();
		}

		protected virtual void OnPasswordChanged(string oldPassword, string newPassword)
		{
			this.PasswordChanged?.Invoke(oldPassword, newPassword);
		}

		private void OnClosed(OptionsItemType optionsCategory, bool skinListWasShown)
		{
			this.Closed?.Invoke(optionsCategory, skinListWasShown);
		}

		private void OnNicknameClicked()
		{
			this.NicknameClicked?.Invoke();
		}

		private void RestoreDefaults()
		{
			// Clears the snapshot so the eventual close reports All, then rebuilds every view item
			// from the reset values.
			this._optionsService.Reset();
			this._prevValues.Clear();
			this._view.Initialize(OptionsItemType.All);
		}

		private void ShowAverageFPSInputWindow()
		{
			// Subscribed before showing, and removed again by the handler on close.
			this._windowsService.InputWindowController.Closed += this.InputWindowControllerAverageFPSIntervalOnClosed;
			this._windowsService.InputWindowController.ShowAverageFPSIntervalInput();
		}

		private void ShowSkinList()
		{
			// When the skin list is not available, an offline dialog is shown instead. Its
			// Negative button raises ConnectionRequired.
			if (this.SkinListController.IsAvailable)
			{
				this._skinListIsShowing = true;
				this.SkinListController.Closed += this.SkinListControllerOnClosed;
				this.SkinListController.Show(true);
			}
			else
			{
				this._windowsService.DialogWindowController.Closed += this.OfflineModeConnectionDialogOnClosed;
				this._windowsService.DialogWindowController.ShowOfflineModeNoConnectionDialog();
			}
		}

		#region ParentalControl

		private void ParentalControlRegistrationWindowControllerOnClosed(WindowButtonType windowButtonType,
			IMultipleInputWindowViewModel model)
		{
			this._windowsService.MultipleInputWindowController.Closed -=
				this.ParentalControlRegistrationWindowControllerOnClosed;

			if (windowButtonType == WindowButtonType.Positive)
			{
				var firstPassword = model.FirstInputText;
				var secondPassword = model.SecondInputText;
				// The address only refills the form after an error. Registration itself sends no
				// email.
				var address = model.ThirdInputText.Trim();

				var mailRecoveryError = MultipleInputWindowController.Errors.Ok;

				// Passwords shorter than 4 characters flag the first field. The message names a
				// range of 4 to 10.
				if (firstPassword.Length < 4)
				{
					mailRecoveryError |= MultipleInputWindowController.Errors.First;
					this._windowsService.MessageWindowController.ShowPasswordIsShortMessage(4, 10);
				}

				if (firstPassword != secondPassword)
				{
					mailRecoveryError |= MultipleInputWindowController.Errors.Second;
					// The mismatch message is skipped while another message window is already
					// shown, so only one message appears at a time.
					if (!this._windowsService.MessageWindowController.View.IsShown)
					{
						this._windowsService.MessageWindowController.ShowPasswordMismatchMessage();
					}
				}

				if (mailRecoveryError == MultipleInputWindowController.Errors.Ok)
				{
					// Only the MD5 hash of the password is stored. The password check later
					// compares hashes.
					this._optionsService.SetParentalControlPassword(Tools.Tools.GenerateMD5(firstPassword));
					this._view.Initialize(OptionsItemType.All);
					this._multipleInputWindowViewModel = null;
					this._view.HideGroupButtons();
					this._view.SelectGroup(OptionsGroupType.ParentalControl);
					// int.MaxValue marks parental control as set up, so the next ParentalControl
					// click asks for the password.
					this._optionsService.SetParentalControlConfirmationCode(int.MaxValue);
				}
				else
				{
					// On error the model keeps the entries and error flags, and the form reopens
					// with them once the message closes.
					this._windowsService.MessageWindowController.Closed +=
						this.ParentalControlRegistrationErrorMessageWindowControllerOnClosed;
					this._multipleInputWindowViewModel = model;
					this._multipleInputWindowViewModel.Initialize(
						firstPassword, secondPassword, address, mailRecoveryError);
				}
			}
		}


		private void ParentalControlRegistrationErrorMessageWindowControllerOnClosed()
		{
			this._windowsService.MessageWindowController.Closed -=
				this.ParentalControlRegistrationErrorMessageWindowControllerOnClosed;

			// Reopens the registration form filled from the model kept by the failed attempt.
			this.ShowParentalControlRegistrationWindow(this._multipleInputWindowViewModel);
		}

		private void ConfirmationCodeSentMessageWindowControllerOnClosed()
		{
			this._windowsService.MessageWindowController.Closed -=
				this.ConfirmationCodeSentMessageWindowControllerOnClosed;

			// After the code-sent message, the user is asked for the code.
			this.ShowEmailConfirmationInput();
		}

		private void ParentalControlEmailValidationInputWindowControllerOnClosed(WindowButtonType windowButtonType,
			IMultipleInputWindowViewModel multipleInputWindowViewModel)
		{
			this._windowsService.MultipleInputWindowController.Closed -=
				this.ParentalControlEmailValidationInputWindowControllerOnClosed;

			switch (windowButtonType)
			{
				case WindowButtonType.Positive:
					string input = multipleInputWindowViewModel.FirstInputText;
					bool result = false;

					// Input that is not a number counts as a wrong code.
					if (int.TryParse(input, out int codeInput))
					{
						// A non-zero in-memory code means an email change is pending. It is
						// cleared once matched so it cannot be used twice.
						if (this._confirmationCode != 0)
						{
							result = this._confirmationCode == codeInput;

							if (result)
							{
								this._confirmationCode = 0;
							}
						}
						else
						{
							// Otherwise the code stored in the options is expected.
							result = this._optionsService.Options.ParentalControlConfirmationCode == codeInput;
						}
					}

					if (result)
					{
						// Marks parental control as confirmed whichever code matched.
						this._optionsService.SetParentalControlConfirmationCode(int.MaxValue);
						this._view.SelectGroup(OptionsGroupType.ParentalControl);

						// The pending email is saved only now. When no email is pending, nothing
						// more is stored.
						if (this._newEmail != null)
						{
							this._optionsService.SetParentalControlEmail(this._newEmail);
							this._view.Initialize(OptionsItemType.All);
							this._newEmail = null;
						}
					}
					else
					{
						this._windowsService.MessageWindowController.ShowInvalidConfirmationCodeMessage();
						this._windowsService.MessageWindowController.Closed +=
							this.InvalidConfirmationMessageWindowControllerOnClosed;
					}

					break;
				// Neutral opens the resend window. Negative just closes without a message, and any
				// other value throws.
				case WindowButtonType.Neutral:
					this.ShowSendConfirmationCodeAgainInput();
					break;
				case WindowButtonType.Negative:
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
			}
		}

		private void InvalidConfirmationMessageWindowControllerOnClosed()
		{
			this._windowsService.MessageWindowController.Closed -=
				this.InvalidConfirmationMessageWindowControllerOnClosed;
			this.ShowEmailConfirmationInput();
		}

		private void SendConfirmationCodeAgainInputWindowControllerOnClosed(
			WindowButtonType windowButtonType,
			string email
		)
		{
			this._windowsService.InputWindowController.Closed -=
				this.SendConfirmationCodeAgainInputWindowControllerOnClosed;

			switch (windowButtonType)
			{
				case WindowButtonType.Positive:
					// A valid address becomes the pending email. While the stored code is not yet
					// int.MaxValue, the new code replaces the stored one. After confirmation it is
					// held in memory as an email-change code.
					if (this._mailService.CheckEmail(email))
					{
						this._newEmail = email;
						this.SendConfirmationEmail(email, this._optionsService.Options.ParentalControlConfirmationCode != int.MaxValue);
					}
					else
					{
						this.ShowIncorrectEmailMessage(email);
						this._windowsService.MessageWindowController.Closed +=
							this.SendAgainIncorrectEmailMessageWindowControllerOnClosed;
					}

					break;
				case WindowButtonType.Negative:
					// Cancelling the resend returns to the code input.
					this.ShowEmailConfirmationInput();
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
			}
		}

		private void SendAgainIncorrectEmailMessageWindowControllerOnClosed()
		{
			this._windowsService.MessageWindowController.Closed -=
				this.SendAgainIncorrectEmailMessageWindowControllerOnClosed;
			this.ShowSendConfirmationCodeAgainInput();
		}

		private void ParentalPasswordInputWindowControllerOnClosed(WindowButtonType windowButtonType, string password)
		{
			this._windowsService.InputWindowController.Closed -= this.ParentalPasswordInputWindowControllerOnClosed;

			switch (windowButtonType)
			{
				case WindowButtonType.Positive:
					// Compares the MD5 hash of the typed text with the stored hash. A match opens
					// the parental-control group with the group buttons hidden.
					if (Tools.Tools.GenerateMD5(password) == this._optionsService.Options.ParentalControlPassword)
					{
						this._view.HideGroupButtons();
						this._view.SelectGroup(OptionsGroupType.ParentalControl);
					}
					else
					{
						this._windowsService.MessageWindowController.ShowWrongParentalPassword();
						// After the wrong-password message closes, the password input opens again.
						this._windowsService.MessageWindowController.Closed += this.InvalidPasswordDialogWindowControllerOnClosed;
					}

					break;
				case WindowButtonType.Negative:
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
			}
		}

		private void InvalidPasswordDialogWindowControllerOnClosed()
		{
			this._windowsService.MessageWindowController.Closed -= this.InvalidPasswordDialogWindowControllerOnClosed;
			this.ShowParentalControlPasswordInput();
		}

		private void NewParentalControlPasswordInputWindowControllerOnClosed(WindowButtonType windowButtonType,
		                                                                     IMultipleInputWindowViewModel model)
		{
			this._windowsService.MultipleInputWindowController.Closed -=
				this.NewParentalControlPasswordInputWindowControllerOnClosed;

			// Same checks as registration but without an email field. On success only the stored
			// password hash is replaced, and the confirmation state is left as it is.
			if (windowButtonType == WindowButtonType.Positive)
			{
				var firstPassword = model.FirstInputText;
				var secondPassword = model.SecondInputText;

				var mailRecoveryError = MultipleInputWindowController.Errors.Ok;

				if (firstPassword.Length < 4)
				{
					mailRecoveryError |= MultipleInputWindowController.Errors.First;
					this._windowsService.MessageWindowController.ShowPasswordIsShortMessage(4, 10);
				}

				if (firstPassword != secondPassword)
				{
					mailRecoveryError |= MultipleInputWindowController.Errors.Second;
					if (!this._windowsService.MessageWindowController.View.IsShown)
					{
						this._windowsService.MessageWindowController.ShowPasswordMismatchMessage();
					}
				}

				if (mailRecoveryError == MultipleInputWindowController.Errors.Ok)
				{
					this._optionsService.SetParentalControlPassword(Tools.Tools.GenerateMD5(firstPassword));
					this._view.Initialize(OptionsItemType.All);
					this._multipleInputWindowViewModel = null;
				}
				else
				{
					this._windowsService.MessageWindowController.Closed +=
						this.NewParentalControlPasswordErrorMessageWindowControllerOnClosed;
					this._multipleInputWindowViewModel = model;
					// The third field is passed as null because this form has no email input.
					this._multipleInputWindowViewModel.Initialize(
						firstPassword, secondPassword, null, mailRecoveryError);
				}
			}
		}

		#endregion

		#region Multiple Input Window

		private void UserAuthPasswordInputWindowControllerOnClosed(WindowButtonType windowButtonType,
		                                                           IMultipleInputWindowViewModel model)
		{
			this._windowsService.MultipleInputWindowController.Closed -= this.UserAuthPasswordInputWindowControllerOnClosed;
			// Only the Positive button continues. Other buttons leave the kept model unchanged.
			if (windowButtonType != WindowButtonType.Positive)
			{
				return;
			}

			var oldPassword = model.FirstInputText;
			var newPassword = model.SecondInputText;
			var error = MultipleInputWindowController.Errors.Ok;

			// Only the new password's length is checked here. The old password is passed on to the
			// PasswordChanged listeners.
			if (newPassword.Length < 4)
			{
				error |= MultipleInputWindowController.Errors.Second;
				this._windowsService.MessageWindowController.ShowPasswordIsShortMessage(from: 4, to: 10);
			}

			if (error == MultipleInputWindowController.Errors.Ok)
			{
				// Shows a connecting spinner while the PasswordChanged listeners handle the
				// change.
				_spinnerController.Show(WaitingType.Connecting, 3L);
				this.OnPasswordChanged(oldPassword, newPassword);
				this._view.Initialize(OptionsItemType.All);
			}
			else
			{
				this._windowsService.MessageWindowController.Closed += this.NewPasswordErrorMessageWindowControllerOnClosed;
				// Keeps the old password and blanks the new one before the form reopens after the
				// message.
				model.Initialize(oldPassword, null, null, errors: error);
			}

			// Kept in both cases, so a later ShowUserAuthPasswordInputWindow reuses it unless Show
			// or ResetMultipleInputWindowViewModel clears it.
			this._multipleInputWindowViewModel = model;
		}

		private void NewParentalControlPasswordErrorMessageWindowControllerOnClosed()
		{
			this._windowsService.MessageWindowController.Closed -=
				this.NewParentalControlPasswordErrorMessageWindowControllerOnClosed;

			this.ShowNewParentalControlPasswordInputWindow(this._multipleInputWindowViewModel);
		}

		private void NewPasswordErrorMessageWindowControllerOnClosed()
		{
			this._windowsService.MessageWindowController.Closed -= this.NewPasswordErrorMessageWindowControllerOnClosed;
			this.ShowUserAuthPasswordInputWindow();
		}

		#endregion

		#region Input Window

		private void NewEmailInputWindowControllerOnClosed(WindowButtonType button, string email)
		{
			this._windowsService.InputWindowController.Closed -= this.NewEmailInputWindowControllerOnClosed;

			if (button == WindowButtonType.Positive)
			{
				// Trimmed before comparing, so an address that matches the current one apart from
				// surrounding spaces changes nothing and shows no message.
				email = email.Trim();

				if (email == this._optionsService.Options.ParentalControlEmail)
				{
					return;
				}

				if (this._mailService.CheckEmail(email))
				{
					this._newEmail = email;
					// Passing false keeps the code in memory, because the account is already
					// registered.
					this.SendConfirmationEmail(email, false);
				}
				else
				{
					this.ShowIncorrectEmailMessage(email);
					this._windowsService.MessageWindowController.Closed += this.NewEmailErrorMessageWindowControllerOnClosed;
				}
			}
		}

		private void NewEmailErrorMessageWindowControllerOnClosed()
		{
			this._windowsService.MessageWindowController.Closed -= this.NewEmailErrorMessageWindowControllerOnClosed;
			// Reopens a fresh new-email input after the error message.
			this.ShowNewEmailInputWindow();
		}

		#endregion

		#region Window Controllers

		private void ShowParentalControlRegistrationWindow(IMultipleInputWindowViewModel model = null)
		{
			// A null model opens a blank form. A kept model refills the previous entries and error
			// flags.
			this._windowsService.MultipleInputWindowController.ShowParentalControlRegistration(model);

			this._windowsService.MultipleInputWindowController.Closed +=
				this.ParentalControlRegistrationWindowControllerOnClosed;
		}

		private void ShowIncorrectEmailMessage(string email)
		{
			// An empty address gets its own message. Any other address that failed CheckEmail is
			// reported as a format error.
			if (string.IsNullOrEmpty(email))
			{
				this._windowsService.MessageWindowController.ShowPasswordRecoveryEmailIsEmptyMessage();
			}
			else
			{
				this._windowsService.MessageWindowController.ShowWrongEmailFormatMessage();
			}
		}

		private static int GenerateConfirmationCode()
		{
			using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
			{
				byte[] bytes = new byte[4];
				generator.GetBytes(bytes);
				// Reads four random bytes as an unsigned integer, takes it modulo 8999 and adds
				// 1000, which gives a code from 1000 to 9998. The code is therefore never 0 or
				// int.MaxValue, the two values the stored code uses as state markers.
				return 1000 + (int)(BitConverter.ToUInt32(bytes, 0) % 8999u);
			}
		}

		private void SendConfirmationEmail(string email, bool registration = true)
		{
			int code = GenerateConfirmationCode();
			bool result = this._mailService.SendParentalControlConfirmationCode(email, code);

			// On success the code goes to the options for an account not yet confirmed, or into
			// memory otherwise, and the sent message leads to the code input. On failure the
			// failure message leads to the resend window.
			if (result)
			{
				if (registration)
				{
					this._optionsService.SetParentalControlConfirmationCode(code);
				}
				else
				{
					this._confirmationCode = code;
				}

				this._windowsService.MessageWindowController.ShowConfirmationCodeSentMessage();
				this._windowsService.MessageWindowController.Closed += this.ConfirmationCodeSentMessageWindowControllerOnClosed;
			}
			else
			{
				this._windowsService.MessageWindowController.ShowSendEmailFailedMessage();
				this._windowsService.MessageWindowController.Closed += this.SendConfirmationMailErrorWindowControllerOnClosed;
			}
		}

		private void SendConfirmationMailErrorWindowControllerOnClosed()
		{
			this._windowsService.MessageWindowController.Closed -= this.SendConfirmationMailErrorWindowControllerOnClosed;
			// After a failed send the user can edit the address and send again.
			this.ShowSendConfirmationCodeAgainInput();
		}

		private void ShowEmailConfirmationInput()
		{
			this._windowsService.MultipleInputWindowController.ShowEmailConfirmationInput();

			this._windowsService.MultipleInputWindowController.Closed +=
				this.ParentalControlEmailValidationInputWindowControllerOnClosed;
		}

		private void ShowSendConfirmationCodeAgainInput()
		{
			// The window is prefilled with the stored parental-control email.
			this._windowsService.InputWindowController.ShowSendConfirmationCodeAgain(
				this._optionsService.Options.ParentalControlEmail);

			this._windowsService.InputWindowController.Closed +=
				this.SendConfirmationCodeAgainInputWindowControllerOnClosed;
		}

		private void ShowParentalControlPasswordInput()
		{
			// Also used as a message Closed handler, so it removes itself first. Removing a
			// handler that was never added does nothing.
			this._windowsService.MessageWindowController.Closed -= this.ShowParentalControlPasswordInput;
			this._windowsService.InputWindowController.ShowParentalPasswordInput();
			this._windowsService.InputWindowController.Closed += this.ParentalPasswordInputWindowControllerOnClosed;
		}

		private void ShowNewEmailInputWindow()
		{
			this._windowsService.InputWindowController.ShowNewEmailInput();
			this._windowsService.InputWindowController.Closed += this.NewEmailInputWindowControllerOnClosed;
		}

		private void ShowNewParentalControlPasswordInputWindow(IMultipleInputWindowViewModel model = null)
		{
			// A null model opens a blank form. A kept model refills the previous entries and error
			// flags.
			this._windowsService.MultipleInputWindowController.ShowNewParentalControlPasswordInput(model);
			this._windowsService.MultipleInputWindowController.Closed +=
				this.NewParentalControlPasswordInputWindowControllerOnClosed;
		}

		#endregion
	}
}
