/*
 * Modal message window contract with one Show method per fixed message. The messages cover account
 * and email errors, nickname and password checks, chunk renting, inventory limits, purchases and
 * store errors, and rooms and teleports. Closed signals dismissal, while ClosedWithArg passes an
 * object along with it.
 */
using System;
using Zenjector.Interface;

namespace Planet.Controller.Shared.Windows.MessageWindow
{
	public interface IMessageWindowController : IReleasable, IModalBaseViewController
	{
		/// <summary>
		/// Occurs when window closed.
		/// </summary>
		event Action Closed;

		/// <summary>
		/// Closing variant that carries an object argument, so handlers have to cast it to use it.
		/// </summary>
		event Action<object> ClosedWithArg;

		void ShowAlreadyPurchased();
		/// <summary>
		/// Crash warning that takes a start radius and a final radius.
		/// </summary>
		void ShowApplicationCrashedLastTimeWarning(int startRadius, int finalRadius);
		void ShowBadCredentialsMessage();
		void ShowBadRequestMessage();
		void ShowBadWordErrorMessage();
		void ShowCantChangeTitleExpiredChunk();
		void ShowCantRemoveNonExpiredChunkMessage();
		void ShowCheckEmailMessage();
		void ShowChunkTitleTooLongMessage();
		void ShowConfirmationCodeSentMessage();
		void ShowContainsSpecialCharacters();
		/// <summary>
		/// Reports that a deferred purchase with the given name was processed.
		/// </summary>
		void ShowDeferredPurchaseProcessed(string name);
		void ShowEmailAlreadyRegisterMessage();
		void ShowEmailNotConfirmedErrorMessage();
		void ShowEmailRegistrationCompletedMessage();
		void ShowEmptyNameErrorMessage();
		void ShowEmptyWorldName();
		void ShowEnglishOnlyCharacters();
		void ShowEnterRoomFailedErrorMessage();
		void ShowForbiddenRentZoneError();
		/// <summary>
		/// Two members share this line: a bonus hint that depends on a Facebook login flag, and an
		/// illegal-symbol error that takes a char.
		/// </summary>
		void ShowHowToGetBonusMessage(bool loggedInViaFacebook); void ShowIllegalSymbolErrorMessage(char illegalSymbolPosition);
		void ShowInsufficientFundsErrorMessage();
		void ShowInsufficientFundsMessage();
		void ShowInternalServerErrorMessage();
		void ShowInternalServerOnMoveInventoryActionMessage();
		void ShowInvalidConfirmationCodeMessage();
		void ShowInvalidNicknameErrorMessage();
		void ShowInvalidPasswordErrorMessage();
		void ShowInvalidRequestErrorMessage();
		void ShowInvalidRoomNameMessage();
		void ShowInvalidUsernameLengthErrorMessage();
		void ShowInventoryConstraintViolationMessage();
		void ShowInventoryIsFullMessage();
		/// <summary>
		/// Each of these three iOS deferred-purchase messages takes the purchase name.
		/// </summary>
		void ShowIOSDeferredPurchaseFailed(string name);
		void ShowIOSDeferredPurchaseSucceeded(string name);
		void ShowIOSPurchaseDeferredMessage(string name);
		void ShowItemDeleted();
		void ShowLicenseVerificationFailed();
		void ShowNewPasswordSentMessage();
		void ShowNicknameAlreadyInUseErrorMessage();
		void ShowNonRentableRestrictionError();
		/// <summary>
		/// Overload pair: this one states how much inventory space is available, while the next one
		/// omits the count.
		/// </summary>
		void ShowNotEnoughInventorySpaceMessage(int availableInventorySpace);
		void ShowNotEnoughInventorySpaceMessage();
		/// <summary>
		/// Password-length message that takes an allowed range given by from and to.
		/// </summary>
		void ShowPasswordIsShortMessage(int from, int to);
		void ShowPasswordMismatchMessage();
		void ShowPasswordRecoveryEmailIsEmptyMessage();
		void ShowPrivateChunkRestrictionError();
		void ShowPurchaseLimitReachedError();
		void ShowRealmNotDiscoveredMessage();
		void ShowRemotePortalIsDisabledMessage();
		void ShowRestoreSessionErrorMessage();
		void ShowRoomIsNoLongerAccessibleMessage();
		void ShowRoomLimitExceededMessage();
		void ShowRoomNotAccessibleMessage();
		void ShowSelectRentChunksMessage();
		void ShowSendEmailFailedMessage();
		/// <summary>
		/// Shows free-form server text rather than a fixed message.
		/// </summary>
		void ShowServerMessage(string message);
		void ShowServerPurchaseError();
		void ShowSpawnZoneRentRestrictionError();
		void ShowStoreError();
		void ShowStorePurchaseError();
		void ShowSuccessfulChangePasswordMessage();
		void ShowSuccessfulChunkRentMessage();
		void ShowTeleportErrorMessage();
		void ShowTooManyRequestsErrorDialog();
		void ShowTutorialGreetings();
		void ShowWrongEmailFormatMessage();
		void ShowWrongParentalPassword();
		void ShowYouNeedToBeOnMapMessage();
		void ShowOpenLockedAchievementError();
	}
}
