/*
 * Shows and hides a modal waiting spinner whose label comes from the waiting type. While it is
 * open, the top modal window, or the top regular view if there are no modals, is told that a modal
 * opened and later closed. Show records a priority, and Close with a lower priority is ignored.
 * The priority and the escape flag reset only when the spinner actually closes. Escape closes it
 * with High priority and raises Interrupted with the stored waiting type.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Scripts.Enums.View;
using Planet.Tools;
using Planet.View;
using Planet.View.Shared.SpinnerView;
using UnityEngine;

namespace Planet.Controller.Shared.Spinner
{
	public class SpinnerController : ModalViewController, ISpinnerController
	{
		private readonly ISpinnerView _spinnerView;
		private bool _closedByEscape;
		private Planet.Scripts.Enums.View.SpinnerPriority _spinnerPriority;
		private global::Planet.Enums.WaitingType _waitingType;

		public SpinnerController(ISpinnerView view, IViewStack viewStack, IModalViewStack modalViewStack)
			: base(viewStack, modalViewStack, null, view)
		{
			_spinnerView = view;
		}

		public event Action<WaitingType> Interrupted;

		public void Close(global::Planet.Scripts.Enums.View.SpinnerPriority spinnerPriority = global::Planet.Scripts.Enums.View.SpinnerPriority.None)
		{
			// Enum values are compared: a spinner shown with High ignores Close(None) and closes
			// on Close(High).
			if (_spinnerPriority > spinnerPriority)
			{
				return;
			}

			Close(false);
		}

		public void SetClearFlags(CameraClearFlags flags)
		{
			_spinnerView.Camera.clearFlags = flags;
		}

		/// <summary>
		/// A WaitingType with no case throws ArgumentOutOfRangeException after the type and
		/// priority fields have already been overwritten.
		/// </summary>
		public void Show(
			global::Planet.Enums.WaitingType waitingType = global::Planet.Enums.WaitingType.None,
			long waitingSeconds = 3,
			global::Planet.Scripts.Enums.View.SpinnerPriority spinnerPriority = global::Planet.Scripts.Enums.View.SpinnerPriority.None)
		{
			_waitingType = waitingType;
			_spinnerPriority = spinnerPriority;

			switch (waitingType)
			{
				case global::Planet.Enums.WaitingType.None:
					_spinnerView.SetParameters(string.Empty, waitingSeconds);
					break;
				case global::Planet.Enums.WaitingType.Connecting:
					_spinnerView.SetParameters(LangResources.Common.Connecting, waitingSeconds);
					break;
				case global::Planet.Enums.WaitingType.Teleporting:
					_spinnerView.SetParameters(LangResources.Common.Teleportation, waitingSeconds);
					break;
				case global::Planet.Enums.WaitingType.Restoration:
					_spinnerView.SetParameters(LangResources.Common.Restoration, waitingSeconds);
					break;
				case global::Planet.Enums.WaitingType.Saving:
					_spinnerView.SetParameters(LangResources.Common.Saving, waitingSeconds);
					break;
				default:
					throw new ArgumentOutOfRangeException("waitingType");
			}

			SLogger.LogToReport(
				SLogger.LogComponents.GUI,
				$"Spinner show [waitingType:{waitingType}; priority: {spinnerPriority}]");

			// A repeated Show while visible still updates the text, duration, type and priority,
			// but does not notify the stacks again.
			if (View.IsShown)
			{
				return;
			}

			// This is paired with ProcessEscape(false) in Close.
			ProcessEscape(true);

			// Only one stack is notified, and the modal stack takes precedence over the view
			// stack.
			if (ModalViewStack.Any())
			{
				ModalViewStack.Peek().OnModalWindowShown();
			}
			else if (ViewStack.Any())
			{
				ViewStack.Peek().OnModalWindowShown();
			}

			View.Show();
		}

		/// <summary>
		/// This overload ignores priority, and it returns early when hidden so the stacks are not
		/// told about a close twice.
		/// </summary>
		public override void Close(bool forcibly = false)
		{
			if (!View.IsShown)
			{
				return;
			}

			SLogger.LogToReport(
				SLogger.LogComponents.GUI,
				$"Spinner Close [waitingType: {_waitingType} spinnerPriority: {_spinnerPriority} closedByEscape/Cancel: {_closedByEscape}]");

			if (ModalViewStack.Any())
			{
				ModalViewStack.Peek().OnModalWindowClosed();
			}
			else if (ViewStack.Any())
			{
				ViewStack.Peek().OnModalWindowClosed();
			}

			View.Close();
			ProcessEscape(false);
			// The reset means the next Show starts from None, and a stale high priority cannot
			// block a later plain Close.
			_spinnerPriority = Planet.Scripts.Enums.View.SpinnerPriority.None;
			_closedByEscape = false;
		}

		protected override void OnEscapePressed()
		{
			_closedByEscape = true;
			// High passes the priority check unless the spinner was shown with a priority ranking
			// above High.
			Close(Planet.Scripts.Enums.View.SpinnerPriority.High);

			// Listeners get the waiting type stored by Show, after the close has been attempted.
			if (Interrupted != null)
			{
				Interrupted(_waitingType);
			}
		}
	}
}
