/*
 * Coordinates two top-of-screen widgets: a plain notification controller with a queue, and a
 * dialog controller with buttons. Every request passes a level filter, and opening the dialog
 * closes the plain notification and stops its queue. The constructor subscribes to both
 * controllers. A widget change refreshes that widget's DeadAreas slot and raises WidgetChanged, a
 * click on the plain notification is re-raised as TopNotificationClicked, and dismissing the
 * dialog resumes the plain controller's queue. SetNotificationsLevel sets the threshold that both
 * Show methods check.
 */
using Planet.Controller;
using Planet.Controller.Shared.TopNotification;
using Planet.Scripts.Enums.View;
using System;
using UnityEngine;
using WindowButtonType = Planet.Enums.View.WindowButtonType;

namespace Planet.Service.TopNotification
{
	public class TopNotificationService : ITopNotificationService
	{
		public event Action<TopNotificationSource, object> TopNotificationClicked;
		public event Action WidgetChanged;

		/// <summary>
		/// There are two slots: index 0 holds the plain notification's area and index 1 holds the
		/// dialog's. Each slot stays at the default until its widget first reports a change.
		/// </summary>
		public Rect[] DeadAreas { get; private set; }
		/// <summary>
		/// Holds the enum's default value until SetNotificationsLevel is called.
		/// </summary>
		private NotificationLevel _currentNotificationLevel;

		private readonly ITopNotificationController _topNotificationController;
		private readonly ITopNotificationDialogController _topNotificationDialogController;

		public TopNotificationService(
			ITopNotificationDialogController topNotificationDialogController,
			ITopNotificationController topNotificationController)
		{
			this._topNotificationDialogController = topNotificationDialogController;
			this._topNotificationController = topNotificationController;

			this._topNotificationDialogController.WidgetChanged += TopNotificationDialogControllerOnWidgetChanged;
			this._topNotificationController.WidgetChanged += TopNotificationControllerOnWidgetChanged;
			this._topNotificationController.Clicked += OnTopNotificationClicked;

			DeadAreas = new Rect[2];
			_topNotificationDialogController.Dismissed += TopNotificationDialogControllerOnDismissed;
		}

		public void Close()
		{
			((IViewController)_topNotificationDialogController).Close(false);
		}

		public void SetNotificationsLevel(NotificationLevel notificationLevel)
		{
			_currentNotificationLevel = notificationLevel;
		}

		public void ShowFriendshipNotification(string message, long friendId = long.MinValue, bool nguiFont = true,
			bool enqueue = true, NotificationLevel notificationLevel = NotificationLevel.Critical)
		{
			ShowNotification(message,
				TopNotificationSource.Friendship,
				friendId == long.MinValue ? null : (object) friendId,
				nguiFont,
				enqueue,
				true,
				false,
				"", notificationLevel);
		}

		public void ShowNotification(string notification,
			TopNotificationSource source = TopNotificationSource.None,
			object metaData = null,
			bool nguiFont = true,
			bool enqueue = true,
			bool sound = true,
			bool priority = false,
			string iconPath = "",
			NotificationLevel notificationLevel = NotificationLevel.Critical)
		{
			// Requests below the threshold are dropped silently and are not queued.
			if (IsNotificationForbidden(notificationLevel)) 
				return;

			if(_topNotificationDialogController.IsShowingNotification)
			{
				_topNotificationController.CloseAndStopQueue();
			}

			_topNotificationController.ShowNotification(notification, source, metaData, nguiFont, enqueue, sound, priority, iconPath);
		}

		public void ShowNotificationDialog(string message, string positiveButtonText, string negativeButtonText,
			Action<TopNotificationSource, WindowButtonType, object> callback,
			TopNotificationSource source = TopNotificationSource.None, object metaData = null, bool nguiFont = true,
			bool sound = true, string iconPath = null, NotificationLevel notificationLevel = NotificationLevel.Critical)
		{
			if (IsNotificationForbidden(notificationLevel)) 
				return;
			
			// Stops the plain queue so nothing from it appears alongside the dialog;
			// TopNotificationDialogControllerOnDismissed resumes the queue when the dialog is
			// dismissed.
			if(_topNotificationController.IsShowingNotification)
				_topNotificationController.CloseAndStopQueue();

			_topNotificationDialogController.ShowNotification(message, positiveButtonText, negativeButtonText, callback, source,
				metaData, nguiFont, sound, iconPath);
		}

		protected virtual void OnTopNotificationClicked(TopNotificationSource source, object metaData)
		{
			TopNotificationClicked?.Invoke(source, metaData);
		}

		private void TopNotificationControllerOnWidgetChanged()
		{
			DeadAreas[0] = _topNotificationController.DeadArea;

			OnWidgetChanged();
		}

		private void TopNotificationDialogControllerOnDismissed()
		{
			_topNotificationController.ResumeQueue();
		}

		private void TopNotificationDialogControllerOnWidgetChanged()
		{
			DeadAreas[1] = _topNotificationDialogController.DeadArea;

			OnWidgetChanged();
		}

		private bool IsNotificationForbidden(NotificationLevel notificationLevel)
		{
			// A level equal to the threshold passes; only strictly lower levels are dropped.
			return notificationLevel < _currentNotificationLevel;
		}

		private void OnWidgetChanged()
		{
			WidgetChanged?.Invoke();
		}
	}
}
