/*
 * Declares the shared dialog window contract: one Show method per message or question, and two
 * close events, Closed with the pressed button and ClosedWithArg with an extra object. Every
 * interface derived from it, such as the store purchase, checkbox and rate-us windows, inherits
 * all of these Show methods.
 */
using System;
using Planet.Enums.View;
using Planet.Model.View.Friendship;
using Planet.Scripts.Enums.View;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Controller.Shared.Windows.DialogWindow
{
    public interface IDialogWindowController : IModalBaseViewController
    {
        event Action<WindowButtonType> Closed;
        /// <summary>
        /// The extra argument is typed object, so handlers must cast it to whatever the shown
        /// dialog passes.
        /// </summary>
        event Action<WindowButtonType, object> ClosedWithArg;

        /// <summary>
        /// The ban time arrives as two separate long values, minutes and seconds, rather than one
        /// duration.
        /// </summary>
        void ShowBannedUserErrorDialog(long minutes, long seconds);
        void ShowCancelFriendshipDialog();
        void ShowChunksWillExpireSoonDialog();
        void ShowDeleteOwnedRoomDialog();
        void ShowDeletePrivateChatHistory();
        void ShowDeleteSavedGameDialog();
        void ShowDeviceBannedErrorDialog();
        void ShowDoubleLoginErrorDialog();
        void ShowExpiredChunksDialog();
        void ShowHomePointDialog();
        void ShowInsufficientFundsDialog(long amountLack);
        void ShowInsufficientFundsMessage();
        void ShowInternalServerErrorDialog();
        void ShowInvalidDeviceIdErrorDialog();
        void ShowInvalidRequestDialog();
        void ShowInvitationToPlayRecievedDialog(string message);
        void ShowInviteFriendsWithoutFacebookDialog();
        /// <summary>
        /// The cost is nullable, so null is an accepted argument.
        /// </summary>
        void ShowItemPriceIncreased(long? productCost);
        void ShowLikeRoomDialog();
        void ShowNicknameCorrectedDialog(string oldNickname, string newNickname);
        void ShowOfflineModeNoConnectionDialog();
        void ShowOptionsRestoreDefaultsDialogWindow();
        void ShowOverwriteSavedGameDialog(string worldName);
        void ShowPermanentlyBannedUserErrorDialog();
        void ShowPortalActivateConfirmationDialog();
        void ShowPrivateChunkRestrictionOnTeleport();
        void ShowProblemReportConfirm();
        void ShowQuitGameDialog();
        void ShowRecordingVideoWithoutFacebookDialog();
        void ShowRemoveAllExpiredChunksDialog();
        void ShowRemoveExpiredChunksDialog(int x, int z);
        void ShowRentChunksQuestion(int count);
        /// <summary>
        /// Couple&lt;string, string&gt; carries two strings in a single argument.
        /// </summary>
        void ShowReportProblemIncorrectEmailDialog(Couple<string, string> reportData);
        void ShowRespawnDialog(string coordinate);
        void ShowShareScreenshotWithoutFacebookDialog();
        void ShowSingleplayerRespawnDialog(string coordinate);
        void ShowSkipTutorialDialog();
        void ShowSuccessfulChunkRentDialog();
        void ShowTeleportPermissionRequiredDialog();
        void ShowTeleportToChunkDialog(Vector2i position, string chunkAlias);
        void ShowTeleportToFriendDialog();
        void ShowTeleportToFriendOnAnotherRoomDialog(UserInfo userInfo);
        void ShowUserRemovedErrorDialog();
        void ShowWrongAuthPasswordDialog();
        void ShowWrongParentalPassword();
    }
}
