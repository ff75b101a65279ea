/*
 * Offsettable view that shows top notifications one at a time. It exposes a dead-area rectangle
 * and whether a notification is showing, and it raises events for clicks, completion and widget
 * changes.
 */
using System;
using Planet.Controller.Shared.TopNotification;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Shared.TopNotification
{
	internal interface ITopNotificationView : IOffsettableView
	{
		event Action Clicked;
		event Action Complete;
		event Action WidgetChanged;
		Rect DeadArea { get; }
		bool IsShowingNotification { get; }
		void ShowNotification(TopNotificationController.Notification notification);
	}
}
