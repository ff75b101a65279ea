/*
 * Shows one-message modal windows. Every Show method picks a title and a localized message,
 * formats numbers or names into it where needed, and calls ShowView, some of them with true.
 * Listeners subscribe through two events, Closed and ClosedWithArg, whose accessors keep at most
 * one handler across both. When the window closes, OnClosed allows ads again and invokes whichever
 * handler is set, passing _arg to the argument form; a forced close discards the handlers and _arg
 * instead. Only ShowWrongParentalPassword turns ads off, and LogToReport opts this controller out
 * of report logging.
 */
using System;
using Planet.Enums;
using Planet.Service.Tools;
using Planet.View;
using Planet.View.Shared.Windows.MessageWindow;

namespace Planet.Controller.Shared.Windows.MessageWindow
{
    public class MessageWindowController : ModalViewController, IMessageWindowController
    {
        protected override bool LogToReport => false;

        /// <summary>
        /// Combines the base decision with the local flag, so ads show only when both allow them.
        /// </summary>
        protected override bool ShowAds => base.ShowAds && _showAds;

        /// <summary>
        /// Adding a handler clears both delegates and _arg first, so the new handler is the only
        /// listener across both events. For example, subscribing to ClosedWithArg and then to
        /// Closed leaves only the Closed handler.
        /// </summary>
        public event Action Closed
        {
            add
            {
                _closed = null;
                _closedWithArg = null;
                _arg = null;
                _closed += value;
            }

            // Removing clears both delegates whatever handler is passed, so unsubscribing from
            // either event silences both.
            remove
            {
                _closed = null;
                _closedWithArg = null;
            }
        }

        /// <summary>
        /// Mirrors Closed: adding here also wipes the plain handler and _arg before storing the new
        /// one.
        /// </summary>
        public event Action<object> ClosedWithArg
        {
            add
            {
                _closed = null;
                _closedWithArg = null;
                _arg = null;
                _closedWithArg += value;
            }

            remove
            {
                _closed = null;
                _closedWithArg = null;
            }
        }

        private readonly IToolsService _toolsService;
        private readonly IMessageWindowView _view;
        private bool _showAds = true;
        /// <summary>
        /// Passed to the ClosedWithArg handler on close; reset to null whenever a handler is added
        /// and on forced close.
        /// </summary>
        private object _arg;

        /// <summary>
        /// Handlers are not cleared after they run, so one stays attached across later messages
        /// until it is replaced, removed or dropped by a forced close.
        /// </summary>
        private Action _closed;
        private Action<object> _closedWithArg;

        /// <summary>
        /// Unlike the input window, this controller does not subscribe to view events; closing
        /// reaches it through the OnClosed override.
        /// </summary>
        public MessageWindowController(IViewStack viewStack, IModalViewStack modalViewStack, IMessageWindowView view, IToolsService toolsService, AdsTools.IAdsToolsController adsToolsController) : base(viewStack, modalViewStack, adsToolsController, view)
        {
            _view = view;
            _toolsService = toolsService;
        }

        public void ShowAlreadyPurchased()
        {
            _view.SetParameters(LangResources.Store.Name, LangResources.Errors.AlreadyPurchased);
            ShowView();
        }

        /// <summary>
        /// Formats the two radius values into the message in the order start, final. For example, 8
        /// and 4 become format arguments 0 and 1.
        /// </summary>
        public void ShowApplicationCrashedLastTimeWarning(int startRadius, int finalRadius)
        {
            _view.SetParameters(LangResources.Messages.ApplicationCrashedWarning, string.Format(LangResources.Messages.ReducingChunkLoadRadius, startRadius, finalRadius));
            ShowView();
        }

        public void ShowBadCredentialsMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.BadCredentials);
            ShowView();
        }

        public void ShowBadRequestMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.SubscribedChunksLimitReached);
            ShowView();
        }

        public void ShowBadWordErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.ErrorLoginBadWord);
            ShowView();
        }

        /// <summary>
        /// One of eight methods here that pass true to ShowView; the rest call it with no argument.
        /// </summary>
        public void ShowCantChangeTitleExpiredChunk()
        {
            _view.SetParameters(LangResources.Messages.Warning, LangResources.ChunkRent.CantChangeTitleExpiredChunk);
            ShowView(true);
        }

        public void ShowCantRemoveNonExpiredChunkMessage()
        {
            _view.SetParameters(LangResources.Messages.Warning, LangResources.ChunkRent.CantRemoveNonExpiredChunk);
            ShowView(true);
        }

        public void ShowCheckEmailMessage()
        {
            _view.SetParameters(LangResources.MainMenu.CheckEmailLabel, LangResources.MainMenu.CheckEmailMessage);
            ShowView();
        }

        public void ShowChunkTitleTooLongMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.ChunkTitleTooLong);
            ShowView();
        }

        public void ShowConfirmationCodeSentMessage()
        {
            _view.SetParameters(LangResources.ParentalControl.Name, LangResources.ParentalControl.ConfirmationCodeSent);
            ShowView();
        }

        public void ShowContainsSpecialCharacters()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.SpecialCharacter);
            ShowView();
        }

        public void ShowDeferredPurchaseProcessed(string name)
        {
            _view.SetParameters(LangResources.Store.Name, string.Format(LangResources.Messages.DeferredPurchaseProcessed, name));
            ShowView();
        }

        public void ShowEmailAlreadyRegisterMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.EmailAlreadyRegister);
            ShowView();
        }

        public void ShowEmailNotConfirmedErrorMessage()
        {
            _view.SetParameters(LangResources.Messages.Warning, LangResources.ActionErrors.EmailNotConfirmed);
            ShowView();
        }

        public void ShowEmailRegistrationCompletedMessage()
        {
            _view.SetParameters(string.Empty, LangResources.Messages.EmailRegistrationCompletedMessage);
            ShowView();
        }

        public void ShowEmptyNameErrorMessage()
        {
            // Reuses EnterNameLabel, the same resource the input window shows as the title of its
            // nickname dialog.
            _view.SetParameters(LangResources.Errors.Error, LangResources.Messages.EnterNameLabel);
            ShowView();
        }

        public void ShowEmptyWorldName()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.PleaseEnterWorldName);
            ShowView();
        }

        public void ShowEnglishOnlyCharacters()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.EnglishOnly);
            ShowView();
        }

        public void ShowEnterRoomFailedErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.EnterRoomFailed);
            ShowView();
        }

        public void ShowForbiddenRentZoneError()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.ForbiddenRentZone);
            ShowView();
        }

        /// <summary>
        /// Starts from HowToGetBonus and appends a space plus LoginViaFacebook only when Facebook
        /// is enabled on the device and the user did not log in through it. With Facebook disabled,
        /// or with a Facebook login, the text is HowToGetBonus alone. The title is the generic
        /// error title.
        /// </summary>
        public void ShowHowToGetBonusMessage(bool loggedInViaFacebook)
        {
            var sb = new System.Text.StringBuilder(LangResources.Store.HowToGetBonus);
            if (!Tools.DeviceInfo.FacebookDisabled)
            {
                if (!loggedInViaFacebook)
                {
                    sb.AppendFormat(" {0}", LangResources.Store.LoginViaFacebook);
                }
            }

            _view.SetParameters(LangResources.Errors.Error, sb.ToString());
            ShowView(true);
        }

        /// <summary>
        /// The char parameter is formatted into the message as argument 0 and appears as the
        /// character itself.
        /// </summary>
        public void ShowIllegalSymbolErrorMessage(char illegalSymbolIndex)
        {
            _view.SetParameters(LangResources.Errors.Error,
                string.Format(LangResources.Errors.ErrorLoginIllegalSymbol, illegalSymbolIndex));
            ShowView();
        }

        /// <summary>
        /// Differs from ShowInsufficientFundsMessage below in the resource group of its text and in
        /// calling ShowView without true.
        /// </summary>
        public void ShowInsufficientFundsErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.InsufficientFunds);
            ShowView();
        }

        public void ShowInsufficientFundsMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Store.InsufficientFunds);
            ShowView(true);
        }

        public void ShowInternalServerErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.InternalServer);
            ShowView();
        }

        public void ShowInternalServerOnMoveInventoryActionMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.InternalServerOnMoveInventoryAction);
            ShowView();
        }

        public void ShowInvalidConfirmationCodeMessage()
        {
            _view.SetParameters(LangResources.ParentalControl.Name, LangResources.ParentalControl.ConfirmationCodeIsInvalid);
            ShowView();
        }

        public void ShowInvalidNicknameErrorMessage()
        {
            // Reads the minimum and maximum nickname lengths from the tools service at call time,
            // so the message follows the settings currently in effect. For example, a minimum of 3
            // and a maximum of 16 become format arguments 0 and 1.
            _view.SetParameters(LangResources.Errors.Error, string.Format(LangResources.ActionErrors.InvalidUsername, _toolsService.SetupProtocolSettings.MinNicknameLength, _toolsService.SetupProtocolSettings.MaxNicknameLength));
            ShowView();
        }

        public void ShowInvalidPasswordErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, string.Format(LangResources.ActionErrors.PasswordsMismatch));
            ShowView();
        }

        public void ShowInvalidRequestErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.InvalidRequest);
            ShowView();
        }

        public void ShowInvalidRoomNameMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.InvalidRoomName);
            ShowView();
        }

        /// <summary>
        /// Uses the same two length settings as ShowInvalidNicknameErrorMessage but takes its text
        /// from the length-specific resource.
        /// </summary>
        public void ShowInvalidUsernameLengthErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, string.Format(
                LangResources.ActionErrors.InvalidUsernameLength,
                _toolsService.SetupProtocolSettings.MinNicknameLength,
                _toolsService.SetupProtocolSettings.MaxNicknameLength));
            ShowView();
        }

        public void ShowInventoryConstraintViolationMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.InventoryConstraintViolation);
            ShowView();
        }

        public void ShowInventoryIsFullMessage()
        {
            // The third argument is the Windows.Ok resource; the other three-argument calls pass
            // ToMarket and Retry in that position.
            _view.SetParameters(LangResources.Messages.Warning, LangResources.Messages.InventoryIsFullWarning,
                LangResources.Windows.Ok);
            ShowView();
        }

        /// <summary>
        /// The three iOS deferred purchase methods share the store title and format the given name
        /// into argument 0 of their text.
        /// </summary>
        public void ShowIOSDeferredPurchaseFailed(string name)
        {
            _view.SetParameters(LangResources.Store.Name, string.Format(LangResources.Messages.IOSDeferredPurchaseFailed, name));
            ShowView();
        }

        public void ShowIOSDeferredPurchaseSucceeded(string name)
        {
            _view.SetParameters(LangResources.Store.Name, string.Format(LangResources.Messages.IOSDeferredPurchaseSucceeded, name));
            ShowView();
        }

        public void ShowIOSPurchaseDeferredMessage(string name)
        {
            _view.SetParameters(LangResources.Store.Name, string.Format(LangResources.Messages.IOSPurchaseDeferred, name));
            ShowView();
        }

        public void ShowItemDeleted()
        {
            _view.SetParameters(LangResources.Store.Name, LangResources.Store.ItemDeleted);
            ShowView();
        }

        public void ShowLicenseVerificationFailed()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.LicenseVerificationFailed,
                LangResources.Common.ToMarket);
            ShowView();
        }

        public void ShowNewPasswordSentMessage()
        {
            _view.SetParameters(LangResources.ParentalControl.Name, LangResources.ParentalControl.PasswordSent);
            ShowView();
        }

        public void ShowNicknameAlreadyInUseErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.ErrorLoginNicknameAlreadyInUse);
            ShowView();
        }

        public void ShowNonRentableRestrictionError()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.NonRentableRentRestriction);
            ShowView();
        }

        /// <summary>
        /// This overload formats the available space count into a message with the store title. The
        /// parameterless overload below shows fixed error text under the error title.
        /// </summary>
        public void ShowNotEnoughInventorySpaceMessage(int availableInventorySpace)
        {
            _view.SetParameters(LangResources.Store.Name, string.Format(LangResources.Store.NotEnoughInventorySpace, availableInventorySpace));
            ShowView();
        }

        public void ShowNotEnoughInventorySpaceMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.NotEnoughInventorySpace);
            ShowView();
        }

        /// <summary>
        /// from and to are formatted into the text as arguments 0 and 1, in that order.
        /// </summary>
        public void ShowPasswordIsShortMessage(int from, int to)
        {
            _view.SetParameters(LangResources.Errors.Error,
                string.Format(LangResources.ParentalControl.PasswordIsShort, from, to));
            ShowView();
        }

        public void ShowPasswordMismatchMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ParentalControl.PasswordsMismatch);
            ShowView();
        }

        public void ShowPasswordRecoveryEmailIsEmptyMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ParentalControl.PasswordRecoveryEmailEmpty);
            ShowView();
        }

        public void ShowPrivateChunkRestrictionError()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.PrivateChunkRestriction);
            ShowView();
        }

        public void ShowPurchaseLimitReachedError()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.PurchaseLimitReachedError);
            ShowView();
        }

        public void ShowRealmNotDiscoveredMessage()
        {
            _view.SetParameters(LangResources.Messages.Warning, LangResources.Messages.RealmNotDiscovered);
            ShowView();
        }

        public void ShowRemotePortalIsDisabledMessage()
        {
            _view.SetParameters(LangResources.Messages.Warning, LangResources.Messages.PortalActivationFailed);
            ShowView();
        }

        public void ShowRestoreSessionErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.RestoreSessionFailed);
            ShowView(true);
        }

        /// <summary>
        /// This method and ShowRoomNotAccessibleMessage both use the map title rather than the
        /// error title, each with its own message resource.
        /// </summary>
        public void ShowRoomIsNoLongerAccessibleMessage()
        {
            _view.SetParameters(LangResources.Common.Map, LangResources.Messages.IsRoomAccessibleMessage);
            ShowView();
        }

        public void ShowRoomLimitExceededMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.RoomLimitExceeded);
            ShowView();
        }

        public void ShowRoomNotAccessibleMessage()
        {
            _view.SetParameters(LangResources.Common.Map, LangResources.Messages.RoomNotAccessible);
            ShowView();
        }

        public void ShowSelectRentChunksMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Messages.SelectRentChunks);
            ShowView();
        }

        public void ShowSendEmailFailedMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ParentalControl.SendEmailFailed);
            ShowView();
        }

        /// <summary>
        /// The server text is shown as given, without string.Format, so any braces in it are not
        /// treated as placeholders.
        /// </summary>
        public void ShowServerMessage(string message)
        {
            _view.SetParameters(LangResources.Messages.Attention, message);
            ShowView(true);
        }

        public void ShowServerPurchaseError()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.ServerPurchaseError);
            ShowView();
        }

        public void ShowSpawnZoneRentRestrictionError()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ActionErrors.SpawnZoneRentRestriction);
            ShowView();
        }

        public void ShowStoreError()
        {
            _view.SetParameters(LangResources.Store.Name, LangResources.Errors.StoreError);
            ShowView();
        }

        public void ShowStorePurchaseError()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.StorePurchaseError);
            ShowView();
        }

        public void ShowSuccessfulChangePasswordMessage()
        {
            // Both title and text come from ActionErrors resources, although this is a success
            // message.
            _view.SetParameters(LangResources.ActionErrors.SuccessfulChangePasswordLabel,
                LangResources.ActionErrors.SuccessfulChangePasswordMessage);
            ShowView();
        }

        public void ShowSuccessfulChunkRentMessage()
        {
            _view.SetParameters(LangResources.ChunkRent.RentChunk, LangResources.ChunkRent.SuccessfullChunkRent);
            ShowView();
        }

        public void ShowTeleportErrorMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.TeleportInvalidCoordinates);
            ShowView(true);
        }

        public void ShowTooManyRequestsErrorDialog()
        {
            _view.SetParameters(LangResources.Messages.Warning, LangResources.ActionErrors.TooManyTeleportRequests);
            ShowView(true);
        }

        public void ShowTutorialGreetings()
        {
            _view.SetParameters(LangResources.Tutorial.TutorialTitle, LangResources.Tutorial.Greetings);
            ShowView();
        }

        public void ShowWrongEmailFormatMessage()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.ParentalControl.WrongEmailFormat);
            ShowView();
        }

        public void ShowWrongParentalPassword()
        {
            // Turns ads off for this message only; OnClosed sets the flag back to true.
            _showAds = false;
            _view.SetParameters(LangResources.Errors.Error, LangResources.ParentalControl.WrongPasswordPLNT5737, LangResources.Windows.Retry);
            ShowView();
        }

        public void ShowYouNeedToBeOnMapMessage()
        {
            _view.SetParameters(LangResources.Messages.Warning, LangResources.Friendship.YouNeedToBeOnMap);
            ShowView();
        }

        public void ShowOpenLockedAchievementError()
        {
            _view.SetParameters(LangResources.Errors.Error, LangResources.Achievements.OpenLockedAchievement);
            ShowView();
        }

        protected override void OnClosed()
        {
            // The flag is restored before handlers run, so a handler that opens
            // ShowWrongParentalPassword again turns ads off for that next message.
            _showAds = true;
            // Both delegates are invoked in turn, but the add accessors leave at most one of them
            // set, so one handler runs per close.
            _closed?.Invoke();
            _closedWithArg?.Invoke(_arg);
        }

        protected override void OnForciblyClosed()
        {
            // Runs the base handling first, then drops both handlers and _arg, so no handler stays
            // attached for later closes.
            base.OnForciblyClosed();

            _closedWithArg = null;
            _closed = null;
            _arg = null;
        }
    }
}
