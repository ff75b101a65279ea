/*
 * Shows top banner notifications one at a time. Later notifications wait in a linked list used as
 * a queue, which is drained when the view reports Complete or a banner is dismissed. Priority
 * notifications go to the front and dismiss the current banner. The queue can be paused and
 * resumed. A click dismisses the banner and forwards its source and metadata to Clicked, and ad
 * background changes shift the view by the banner offset. Subclasses can override Notify and
 * ShouldCloseViewOnClick.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Audio;
using Planet.Controller.Shared.AdsTools;
using Planet.Model.Map.Item;
using Planet.Scripts.Enums.View;
using Planet.View;
using Planet.View.Shared.TopNotification;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Shared.TopNotification
{
	internal class TopNotificationController : OffsettableViewController, ITopNotificationController
	{
		private readonly Audio.IAudioController _audioController;
		private readonly ITopNotificationView _view;
		/// <summary>
		/// The head is shown next and is removed only after it is passed to Notify.
		/// </summary>
		private readonly LinkedList<Notification> _linkedList = new LinkedList<Notification>();
		/// <summary>
		/// Set by CloseAndStopQueue: ProcessQueue does nothing, and ShowNotification queues instead
		/// of showing.
		/// </summary>
		private bool _isQueueProcessingStopped;
		/// <summary>
		/// This is the last notification passed to Notify, and it is not cleared when the view
		/// closes.
		/// </summary>
		protected Notification CurrentNotification;

		public TopNotificationController(
			IViewStack viewStack,
			IAdsToolsController adsToolsController,
			ITopNotificationView view,
			Audio.IAudioController audioController)
			: base(viewStack, adsToolsController, view)
		{
			_view = view;
			_audioController = audioController;

			ShowView(true);

			adsToolsController.BackgroundStateChanged += AdsToolsControllerOnBackgroundStateChanged;
			_view.Complete += ViewOnComplete;
			_view.Clicked += ViewOnClicked;
			_view.WidgetChanged += ViewOnWidgetChanged;
		}

		protected virtual bool ShouldCloseViewOnClick => true;

		public event Action<TopNotificationSource, object> Clicked;

		public event Action WidgetChanged;

		public Rect DeadArea => _view.DeadArea;

		public bool IsShowingNotification => _view.IsShowingNotification;

		public void CloseAndStopQueue()
		{
			// The flag is set before closing, so any ProcessQueue reached during the close returns
			// early.
			_isQueueProcessingStopped = true;
			_view.Close();
		}

		public void ResumeQueue()
		{
			_isQueueProcessingStopped = false;
			// This shows the queue head at once if no banner is visible.
			ViewOnComplete();
		}

		public void ShowNotification(
			string message,
			TopNotificationSource source = TopNotificationSource.None,
			object metaData = null,
			bool nguiFont = true,
			bool enqueue = true,
			bool sound = true,
			bool priority = false,
			string iconPath = null)
		{
			// A message equal to the one on screen is dropped even with priority or enqueue set;
			// messages already in the queue are not checked for duplicates.
			if (_view.IsShowingNotification)
			{
				if (CurrentNotification != null && CurrentNotification.Message == message)
				{
					return;
				}
			}

			var notification = new Notification(message, source, metaData, nguiFont, sound, iconPath);

			// With nothing showing and the queue running, the notification is shown at once
			// whatever enqueue and priority say.
			if (!_view.IsShowingNotification && !_isQueueProcessingStopped)
			{
				Notify(notification);
				return;
			}

			// A priority item waits at the front. DismissCurrent shows it only if
			// ShouldCloseViewOnClick allows closing; when the queue is paused it waits for
			// ResumeQueue.
			if (priority)
			{
				_linkedList.AddFirst(notification);

				if (_view.IsShowingNotification)
				{
					DismissCurrent();
				}

				return;
			}

			// With enqueue false, a notification that can't be shown now is discarded.
			if (enqueue)
			{
				_linkedList.AddLast(notification);
			}
		}

		private void AdsToolsControllerOnBackgroundStateChanged(bool isEnabled, Ads.OffsetDirection offsetDirection)
		{
			// When enabled, the view is offset by the first value of the banner configuration,
			// otherwise by 0.
			_view.SetOffset(isEnabled ? AdsToolsController.BannerConfiguration.First : 0, offsetDirection);
		}

		private void ViewOnClicked()
		{
			// Dismissing may already show the next queued banner, which replaces
			// CurrentNotification, so the clicked banner is captured first.
			var clickedNotification = CurrentNotification;
			DismissCurrent();

			// A notification with no source or no metadata closes on click but raises no Clicked
			// event.
			if (clickedNotification == null)
			{
				return;
			}

			if (clickedNotification.Source == TopNotificationSource.None)
			{
				return;
			}

			if (clickedNotification.MetaData == null)
			{
				return;
			}

			OnClicked(clickedNotification.Source, clickedNotification.MetaData);
		}

		private void ViewOnComplete()
		{
			ProcessQueue();
		}

		private void ViewOnWidgetChanged()
		{
			Action handler = WidgetChanged;
			handler?.Invoke();
		}

		protected virtual void Notify(Notification notification)
		{
			CurrentNotification = notification;

			_view.ShowNotification(notification);
			PlayNotificationSound(notification);
		}

		private void PlayNotificationSound(Notification notification)
		{
			if (!notification.ShouldPlaySound)
			{
				return;
			}

			// BonusReceive gets its own sound, and every other source plays the general
			// notification sound.
			if (notification.Source == TopNotificationSource.BonusReceive)
			{
				_audioController.PlayBonusReceive();

				return;
			}

			_audioController.PlayNotification();
		}

		private void OnClicked(TopNotificationSource source, object metaData)
		{
			Action<TopNotificationSource, object> handler = Clicked;
			handler?.Invoke(source, metaData);
		}

		/// <summary>
		/// Escape has no effect on banners.
		/// </summary>
		protected override void OnEscapePressed()
		{
		}

		private void DismissCurrent()
		{
			// Subclasses returning false keep the view open, so clicks and priority items do not
			// advance the queue here.
			if (!ShouldCloseViewOnClick)
			{
				return;
			}

			_view.Close();
			ProcessQueue();
		}

		private void ProcessQueue()
		{
			if (_isQueueProcessingStopped)
			{
				return;
			}

			if (_linkedList.Count == 0)
			{
				return;
			}

			// While a banner is visible, the queue waits for the next Complete or dismissal: with
			// [A, B] and nothing showing, A is shown and [B] remains.
			if (_view.IsShowingNotification)
			{
				return;
			}

			var notification = _linkedList.First.Value;
			Notify(notification);
			_linkedList.RemoveFirst();
		}

		/// <summary>
		/// The data a banner needs: text, icon, font choice, whether to play a sound, and the
		/// source and metadata passed on click.
		/// </summary>
		public class Notification
		{
			public Notification(
				string message,
				TopNotificationSource source,
				object metaData,
				bool nguiFont,
				bool sound,
				string iconPath = null,
				ItemStack item = null)
			{
				Message = message;
				Source = source;
				MetaData = metaData;
				NGUIFont = nguiFont;
				ShouldPlaySound = sound;
				IconPath = iconPath;
				Item = item;
			}

			public string IconPath { get; private set; }

			public string Message { get; private set; }

			public object MetaData { get; private set; }

			public bool NGUIFont { get; private set; }

			public bool ShouldPlaySound { get; private set; }

			public TopNotificationSource Source { get; private set; }

			public ItemStack Item { get; private set; }
		}
	}
}
