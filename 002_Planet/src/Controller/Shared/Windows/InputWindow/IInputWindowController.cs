/*
 * Modal input window contract with one Show method per prompt kind, such as nickname, email,
 * parental password, chunk title and FPS interval; results arrive through Closed as the pressed
 * button and a string.
 */
using Planet.Enums;
using System;
using System.Text.RegularExpressions;
using Zenjector.Interface;
using System.Collections.Generic;
using Planet.Enums.View;

namespace Planet.Controller.Shared.Windows.InputWindow
{
	/// <summary>
	/// Input window controller.
	/// </summary>
	public interface IInputWindowController : IModalBaseViewController
	{
		/// <summary>
		/// Occurs when input window closed.
		/// </summary>
		event Action<WindowButtonType, string> Closed;

		void ShowAverageFPSIntervalInput();
		void ShowChunkTitleInputDialog(string currentName);
		void ShowDevelopPasswordDialog();
		void ShowInviteFriendInput(string inviterNickname);
		void ShowNewEmailInput();
		/// <summary>
		/// Nickname prompt limited to maxChars, with optional suggested names; showMessage defaults
		/// to true.
		/// </summary>
		void ShowNicknameInput(string nickname, int maxChars, List<string> suggestedNicknames = null, bool showMessage = true);
		void ShowParentalPasswordInput();
		void ShowSendConfirmationCodeAgain(string parentalControlEmail);
	}
}
