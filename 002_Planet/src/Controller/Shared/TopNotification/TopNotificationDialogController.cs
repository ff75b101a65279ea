/*
 * Turns the banner into a two-button dialog. A new dialog replaces the visible one unless its
 * message is the same, and it never goes through the queue. The dialog's callback is stored on
 * Notify and cleared on dismissal. A button click runs the callback with the current source,
 * button type and metadata, then closes the dialog, which raises Dismissed. Because
 * ShouldCloseViewOnClick is false, the base DismissCurrent leaves the dialog open.
 */
using System;
using Planet.Controller.Audio;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums.View;
using Planet.Scripts.Enums.View;
using Planet.View;
using Planet.View.Shared.TopNotification;
using Zenjector.Interface;

namespace Planet.Controller.Shared.TopNotification
{
	internal class TopNotificationDialogController : TopNotificationController, ITopNotificationDialogController
	{
		private readonly ITopNotificationDialogView _view;
		private Action<TopNotificationSource, WindowButtonType, object> _callback;

		public TopNotificationDialogController(
			IViewStack viewStack,
			IAdsToolsController adsToolsController,
			ITopNotificationDialogView view,
			Audio.IAudioController audioController)
			: base(viewStack, adsToolsController, view, audioController)
		{
			_view = view;

			_view.Clicked += ViewOnClicked;
			_view.Complete += OnDismissed;
		}

		/// <summary>
		/// False makes the base DismissCurrent a no-op, so base click handling and priority
		/// notifications don't close the dialog.
		/// </summary>
		protected override bool ShouldCloseViewOnClick => false;

		public event Action Dismissed;

		public void ShowNotification(
			string message,
			string positiveButtonText,
			string negativeButtonText,
			Action<TopNotificationSource, WindowButtonType, object> callback,
			TopNotificationSource source = TopNotificationSource.None,
			object metaData = null,
			bool nguiFont = true,
			bool sound = true,
			string iconPath = null)
		{
			// A dialog with the same message as the visible one is ignored; any other visible
			// dialog is closed and replaced.
			if (_view.IsShowingNotification)
			{
				if (CurrentNotification.Message == message)
				{
					return;
				}

				_view.Close();
			}

			var notification = new NotificationDialog(
				message,
				source,
				metaData,
				nguiFont,
				sound,
				positiveButtonText,
				negativeButtonText,
				callback,
				iconPath);
			// Calling Notify directly bypasses the queue and the pause flag of the base class.
			Notify(notification);
		}

		public override void Close(bool forcibly = false)
		{
			base.Close(forcibly);
			// The callback is cleared after the base close, so it cannot run again for this
			// dialog, and Dismissed is raised.
			OnDismissed();
		}

		protected virtual void OnDismissed()
		{
			_callback = null;

			Action handler = Dismissed;
			handler?.Invoke();
		}

		private void ViewOnClicked(WindowButtonType windowButtonType)
		{
			if (_callback != null)
			{
				// The callback reads CurrentNotification at click time, then Close clears the
				// callback.
				_callback(CurrentNotification.Source, windowButtonType, CurrentNotification.MetaData);
			}

			Close();
		}

		protected override void Notify(Notification notification)
		{
			base.Notify(notification);

			// The reset stops a plain Notification from inheriting the previous dialog's callback,
			// and only a NotificationDialog sets the button texts and a new callback.
			_callback = null;

			var notificationDialog = notification as NotificationDialog;

			if (notificationDialog != null)
			{
				_view.SetParameters(notificationDialog.PositiveButtonText, notificationDialog.NegativeButtonText);

				_callback = notificationDialog.Callback;
			}
		}

		/// <summary>
		/// Adds the two button labels and the click callback to the banner data.
		/// </summary>
		protected class NotificationDialog : Notification
		{
			public NotificationDialog(
				string message,
				TopNotificationSource source,
				object metaData,
				bool nguiFont,
				bool sound,
				string positiveButtonText,
				string negativeButtonText,
				Action<TopNotificationSource, WindowButtonType, object> callback,
				string iconPath)
				: base(message, source, metaData, nguiFont, sound, iconPath)
			{
				PositiveButtonText = positiveButtonText;
				NegativeButtonText = negativeButtonText;
				Callback = callback;
			}

			public Action<TopNotificationSource, WindowButtonType, object> Callback { get; private set; }

			public string NegativeButtonText { get; private set; }

			public string PositiveButtonText { get; private set; }
		}
	}
}
