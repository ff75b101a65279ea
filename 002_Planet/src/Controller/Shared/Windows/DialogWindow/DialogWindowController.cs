/*
 * Shows confirmation and error dialogs. Each Show method fills the view with a title, a message
 * and two button labels from localized resources, then displays it. Some methods also keep an
 * argument that is handed back to ClosedWithArg, and a few turn ads off for that display only.
 * When the view reports a close, a Positive button closes the controller, the ad flag is reset,
 * and whichever of Closed or ClosedWithArg is set is invoked. Subscribing to either event clears
 * both, so there is at most one handler. That handler stays until the next subscription, a removal
 * or a forced close.
 */
using System;
using Planet.Model.Options;
using Planet.View;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.Enums.View;
using Planet.Controller.Shared.AdsTools;
using Planet.Model.View.Friendship;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Controller.Shared.Windows.DialogWindow
{
	using static Planet.Enums.LangResources;
	using Windows = Planet.Enums.LangResources.Windows;

	public class DialogWindowController : ModalViewController, IDialogWindowController
	{
		private readonly IDialogWindowView _view;

		private object _arg;
		/// <summary>
		/// Per-display switch: the Show methods that clear it affect only the current dialog,
		/// because ViewOnClosed sets it back to true.
		/// </summary>
		private bool _showAds = true;

		private Action<WindowButtonType> _closed;
		private Action<WindowButtonType, object> _closedWithArg;


		protected override bool ShowAds
		{
			// Ads appear only when the base allows them and this display has not turned them off.
			get { return base.ShowAds & _showAds; }
		}


		public event Action<WindowButtonType> Closed
		{
			add
			{
				// Subscribing to Closed also drops any ClosedWithArg handler, so only one of the
				// two is ever set.
				_closedWithArg = null;
				_closed = null;

				_closed += value;
			}
			remove
			{
				// Removal ignores the delegate given and clears both handlers.
				_closed = null;
				_closedWithArg = null;
			}
		}

		public event Action<WindowButtonType, object> ClosedWithArg
		{
			add
			{
				_closed = null;
				_closedWithArg = null;

				// Subscribing clears _arg, so the handler must be added before the Show method
				// that stores an argument, or that argument is lost.
				_arg = null;

				_closedWithArg += value;
			}
			remove
			{
				_closed = null;
				_closedWithArg = null;
			}
		}


		public DialogWindowController(IViewStack viewStack, IDialogWindowView view, IModalViewStack modalViewStack, IAdsToolsController adsToolsController)
            : base(viewStack, modalViewStack, adsToolsController, view)
        {
            _view = view;
            // Routed to the virtual ViewOnClosed, so subclasses that override it receive every
            // close of this view.
            _view.Closed += ViewOnClosed;
        }

        public void ShowBannedUserErrorDialog(long minutes, long seconds)
        {
	        // minutes and seconds fill the two placeholders of the ban message.
	        _view.SetParameters(Errors.Error, string.Format(ActionErrors.BannedUser, minutes, seconds), Windows.Ok, MainMenu.Quit);
	        ShowView();
        }

        public void ShowCancelFriendshipDialog()
		{
			_view.SetParameters(Friendship.WindowName, Friendship.CancelFriendshipConfirmation, Common.Yes, Common.No);
			ShowView();
		}

		public void ShowChunksWillExpireSoonDialog()
		{
			_view.SetParameters(Messages.Warning, ChunkRent.ChunksWillExpireSoonDialog, Windows.Review, Windows.Cancel);
			ShowView();
		}

	    public void ShowDeleteOwnedRoomDialog()
	    {
		    _view.SetParameters(Messages.Warning, OwnedRooms.DeleteRoom, Common.Yes, Common.No);
		    ShowView();
	    }

		public void ShowDeletePrivateChatHistory()
		{
			// Ads are turned off for this dialog only; ViewOnClosed restores them.
			_showAds = false;
			_view.SetParameters(ParentalControl.Name, Friendship.DeletePrivateChatHistory, Common.Yes, Common.No);
			ShowView();
		}

        public void ShowDeleteSavedGameDialog()
        {
	        _view.SetParameters(Messages.Warning, SinglePlayer.DeleteWorld, Common.Yes, Common.No);
	        ShowView();
        }

        public void ShowDeviceBannedErrorDialog()
        {
	        _view.SetParameters(Errors.Error, ActionErrors.DeviceBanned, Windows.Ok, MainMenu.Quit);
	        ShowView();
        }

        public void ShowDoubleLoginErrorDialog()
        {
	        _view.SetParameters(Errors.Error, ActionErrors.DoubleLogin, Windows.Ok, MainMenu.Quit);
	        ShowView();
        }

		public void ShowExpiredChunksDialog()
		{
			_view.SetParameters(Messages.Warning, ChunkRent.ExpiredChunksDialog, Windows.Review, Windows.Cancel);
			ShowView();
		}

	    public void ShowHomePointDialog()
	    {
		    _view.SetParameters(Messages.Warning, Messages.HomePoint, Common.Yes, Common.No);
		    ShowView();
	    }

		public void ShowInsufficientFundsDialog(long amountLack)
		{
			// amountLack fills the placeholder of the not-enough-coins message.
			_view.SetParameters(Messages.Warning, string.Format(ChunkRent.NotEnoughCoinsIOS, amountLack), Store.GetCoins, Windows.Cancel);
			ShowView();
		}

	    public void ShowInsufficientFundsMessage()
	    {
		    _showAds = false;
		    _view.SetParameters(Errors.Error, Store.InsufficientFunds, Store.BuyCoins, Windows.Cancel);
		    ShowView();
	    }

	    public void ShowInternalServerErrorDialog()
	    {
		    _view.SetParameters(Errors.Error, ActionErrors.InternalServer, Windows.Ok, MainMenu.Quit);
		    ShowView();
	    }
        
        public void ShowInvalidDeviceIdErrorDialog()
        {
        	_view.SetParameters(Errors.Error, ActionErrors.InvalidDeviceId, Windows.Ok, MainMenu.Quit);
        	ShowView();
        }

		public void ShowInvalidRequestDialog()
		{
			_view.SetParameters(Errors.Error, ActionErrors.InvalidRequest, Windows.Ok, MainMenu.Quit);
			ShowView();
		}

		public void ShowInvitationToPlayRecievedDialog(string message)
		{
			_view.SetParameters(Common.Teleport, message, Windows.Accept, Windows.Decline);
			ShowView();
		}

		public void ShowInviteFriendsWithoutFacebookDialog()
		{
			_view.SetParameters(Messages.FacebookLogin, Messages.InviteFriendsWithoutLoginMessage, Messages.Login, Windows.Cancel);
			ShowView();
		}

		public void ShowItemPriceIncreased(long? productCost)
		{
			// A null productCost is formatted as an empty string by string.Format.
			_view.SetParameters(Messages.Warning, string.Format(Store.ItemPriceIncreased, productCost), Common.Yes, Common.No);
			ShowView();
		}

		public void ShowLikeRoomDialog()
		{
			// This dialog has no message body.
			_view.SetParameters(OwnedRooms.Like, string.Empty, Common.Yes, Common.No);
			ShowView();
		}

		public void ShowNicknameCorrectedDialog(string oldNickname, string newNickname)
		{
			_view.SetParameters(Messages.Warning, string.Format(MainMenu.NicknameCorrected, oldNickname, newNickname), Windows.Ok, MainMenu.Change);
			ShowView();
		}

		public void ShowOfflineModeNoConnectionDialog()
		{
			_view.SetParameters(Errors.Error, Errors.ErrorConnection, Windows.Cancel, Common.Reconnect);
			ShowView();
		}

        public void ShowOptionsRestoreDefaultsDialogWindow()
        {
            _view.SetParameters(Messages.Warning, Options.RestoreDefaults, Windows.Ok, Windows.Cancel);
            ShowView();
        }

		public void ShowOverwriteSavedGameDialog(string worldName)
		{
			_view.SetParameters(Messages.Warning, string.Format(SinglePlayer.OverwriteWorldConfirm, worldName), Common.Yes, Common.No);
			ShowView();
		}

		public void ShowPermanentlyBannedUserErrorDialog()
		{
			_view.SetParameters(Errors.Error, ActionErrors.PermanentlyBannedUser, Windows.Ok, MainMenu.Quit);
			ShowView();
		}

		public void ShowPortalActivateConfirmationDialog()
		{
			_view.SetParameters(Messages.Warning, Messages.PortalUse, Windows.Ok, Windows.Cancel);
			ShowView();
		}

		public void ShowPrivateChunkRestrictionOnTeleport()
		{
			_view.SetParameters(Common.Teleport, Messages.PrivateChunksRestrictionOnTeleport, ChunkRent.ShowDirection, Windows.Cancel);
			ShowView();
		}

		public void ShowProblemReportConfirm()
		{
			_view.SetParameters(Messages.ConfirmProblemReport, string.Empty, Windows.ContactSupport, Windows.Ok);
			ShowView();
		}

		public void ShowQuitGameDialog()
		{
			_view.SetParameters(MainMenu.Quit, MainMenu.ExitConfirmation, Windows.Ok, Windows.Cancel);
			ShowView();
		}

		public void ShowRecordingVideoWithoutFacebookDialog()
		{
			_view.SetParameters(Messages.RecordVideo, Messages.RecordingVideoWithoutLoginMessage, Messages.Login, Windows.Cancel);
			ShowView();
		}

		public void ShowRemoveAllExpiredChunksDialog()
		{
			_view.SetParameters(Messages.Warning, ChunkRent.RemoveAllExpiredChunks, Windows.Ok, Windows.Cancel);
			ShowView();
		}

		public void ShowRemoveExpiredChunksDialog(int x, int z)
		{
			// x and z are inserted into the expired-chunk message.
			_view.SetParameters(Messages.Warning, string.Format(ChunkRent.RemoveExpiredChunks, x, z), Windows.Ok, Windows.Cancel);
			ShowView();
		}

		public void ShowRentChunksQuestion(int count)
		{
			_view.SetParameters(ChunkRent.RentChunk, string.Format(Messages.ConfirmChunksRent, count), Common.Yes, Common.No);
			ShowView();
		}

		public void ShowReportProblemIncorrectEmailDialog(Tools.Couple<string, string> reportData)
		{
			// Stored so a ClosedWithArg handler gets the report data back.
			_arg = reportData;
			
			// An empty or null First selects the without-email title; any other value selects the
			// incorrect-email title.
			_view.SetParameters(string.IsNullOrEmpty(reportData.First) ? Messages.SendReportWithoutEmailTitle : Messages.SendReportWithIncorrectEmailTitle, Messages.SendReportWithoutEmail, Messages.SendAnyway, Windows.EditMail);
			ShowView();
		}

		public void ShowRespawnDialog(string coordinate)
		{
			_view.SetParameters(Messages.Warning, string.Format(Messages.Respawn, coordinate), Common.Yes, Windows.Cancel);
			ShowView();
		}

		public void ShowShareScreenshotWithoutFacebookDialog()
		{
			_view.SetParameters(Messages.ShareScreenshot, Messages.ShareScreenshotWithoutLoginMessage, Messages.Login, Windows.Cancel);
			ShowView();
		}

		public void ShowSingleplayerRespawnDialog(string coordinate)
		{
			_view.SetParameters(Messages.Warning, string.Format(Messages.SingleplayerRespawn, coordinate), Common.Yes, Windows.Cancel);
			ShowView();
		}

		public void ShowSkipTutorialDialog()
		{
			_view.SetParameters(Tutorial.Skip, Tutorial.SkipConfirmation, Common.Yes, Common.No);
			ShowView();
		}

		public void ShowSuccessfulChunkRentDialog()
		{
			_view.SetParameters(ChunkRent.RentChunk, ChunkRent.SuccessfullChunkRent, ChunkRent.StartBuilding, Windows.Ok);
			ShowView();
		}

		public void ShowTeleportPermissionRequiredDialog()
		{
			_view.SetParameters(Messages.Warning, Friendship.TeleportPermissionRequired, Friendship.AllowTeleport, Windows.Ok);
			ShowView();
		}

		public void ShowTeleportToChunkDialog(Vector2i position, string chunkAlias)
		{
			_view.SetParameters(Common.Teleport, string.Format(ChunkRent.TeleportToChunk, chunkAlias), Common.Yes, Windows.Cancel);
			// The position is returned through ClosedWithArg once the dialog closes.
			_arg = position;
			ShowView();
		}

		public void ShowTeleportToFriendDialog()
		{
			_view.SetParameters(Common.Teleport, Friendship.TeleportToFriend, Common.Yes, Common.No);
			ShowView();
		}

		public void ShowTeleportToFriendOnAnotherRoomDialog(UserInfo userInfo)
		{
			// The friend's info is returned through ClosedWithArg once the dialog closes.
			_arg = userInfo;
			
			_view.SetParameters(Common.Teleport, Friendship.TeleportToFriendAnotherServer, Common.Yes, Common.No);
			ShowView();
		}

	    public void ShowUserRemovedErrorDialog()
	    {
		    _view.SetParameters(Errors.Error, ActionErrors.UserRemoved, Windows.Ok, MainMenu.Quit);
		    ShowView();
	    }

        public void ShowWrongAuthPasswordDialog()
        {
        	_view.SetParameters(Messages.Warning, MainMenu.WrongPasswordMessage, MainMenu.ResetPasswordButton, Windows.Cancel);
        	ShowView();
        }

		public void ShowWrongParentalPassword()
		{
			_showAds = false;
			_view.SetParameters(Errors.Error, ParentalControl.WrongPassword, Windows.Recover, Windows.Retry);
			ShowView();
		}


		/// <summary>
		/// Only Positive calls Close here; other buttons only reset the ad flag and notify.
		/// </summary>
		protected virtual void ViewOnClosed(WindowButtonType windowButtonType)
        {
            if (windowButtonType == WindowButtonType.Positive)
            {
                Close(false);
            }

			// The flag is reset before the handlers run, so a handler that opens another ad-free
			// dialog keeps ads off for it.
			_showAds = true;

			OnClosed(windowButtonType);
        }


		/// <summary>
		/// Only one of the two handlers can be set, so at most one is invoked per close.
		/// </summary>
		protected virtual void OnClosed(WindowButtonType windowButtonType)
		{
			var action = _closed;
			if (action != null)
			{
				action(windowButtonType);
			}

			var actionWithArg = _closedWithArg;
			if (actionWithArg != null)
			{
				// _arg is not cleared here; it keeps its value until a ClosedWithArg subscription,
				// a forced close or another Show that stores an argument.
				actionWithArg(windowButtonType, _arg);
			}
		}

		protected override void OnForciblyClosed()
		{
			// After a forced close, the handlers and argument are dropped, so they do not fire for
			// a later dialog.
			base.OnForciblyClosed();

			_closedWithArg = null;
			_closed = null;
			_arg = null;
		}
	}
}
