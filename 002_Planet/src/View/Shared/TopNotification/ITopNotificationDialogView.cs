/*
 * Top notification view with buttons. SetParameters supplies the positive and negative button
 * texts, and Clicked reports which button type was pressed.
 */
using System;
using Planet.Controller.Shared.TopNotification;
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.View.Shared.TopNotification
{
	internal interface ITopNotificationDialogView : ITopNotificationView
	{
		event Action<WindowButtonType> Clicked;
		void SetParameters(string positiveButtonText, string negativeButtonText);
	}
}
