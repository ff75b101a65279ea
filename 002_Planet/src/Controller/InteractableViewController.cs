/*
 * Base for controllers of views that close on escape, share a view stack and set the ad banner for
 * themselves. Showing a stackable view hides the current top, moves this one to the top and
 * subscribes to escape. Closing it pops the stack, hides it and re-shows the view beneath. Hide
 * drops the escape handler before the base close, and modal windows suspend escape handling until
 * they close.
 */
using System;
using System.Collections.Generic;

using Planet.Tools;
using Planet.View;

using Zenjector.Interface;

using Planet.Controller.Shared.AdsTools;

namespace Planet.Controller
{
	public abstract class InteractableViewController : ViewController, IInteractableViewController
	{
		#region IInteractableViewController Members

		public event Action Closed;

		public virtual void Hide()
		{
			ProcessEscape(false);

			if (LogToReport)
			{
				SLogger.LogToReport(SLogger.LogComponents.GUI, string.Format("Close [{0}]", GetType().Name));
			}

			base.Close(false);
		}

		/// <summary>
		/// A modal window takes escape while it is up; once it closes, ads and escape handling are
		/// restored for this view.
		/// </summary>
		public virtual void OnModalWindowClosed()
		{
			SetAdsState();
			ProcessEscape(true);
		}

		public virtual void OnModalWindowShown()
		{
			ProcessEscape(false);
		}

		public virtual void ShowView(bool nonStackable)
		{
			// Recorded before the early return, so Close follows the latest request even when the
			// view was already shown.
			_isStackable = !nonStackable;
			if (View.IsShown)
				return;

			if (!nonStackable && !IsOnTop)
			{
				if (ViewStack.Any())
				{
					ViewStack.Peek().Hide();
				}

				// Removing first keeps the view in the stack only once, even if it sat lower down.
				if (ViewStack.Contains(this))
				{
					ViewStack.Remove(this);
				}

				ViewStack.Push(this);
			}

			ProcessEscape(true);
			base.ShowView();

			SetAdsState();

			if (LogToReport)
			{
				SLogger.LogToReport(SLogger.LogComponents.GUI, string.Format("Show [{0}]", GetType().Name));
			}
		}

		#endregion

		#region IReleasable members

		public override IList<IReleasable> Release()
		{
			Closed = null;
			((IInteractableView)View).EscapePressed -= OnEscapePressed;

			return base.Release();
		}

		#endregion

		#region Protected members

		protected IAdsToolsController AdsToolsController { get; private set; }

		protected bool ProcessingEscape;

		protected InteractableViewController(IViewStack viewStack,
			IAdsToolsController adsToolsController, IInteractableView view) : base(view)
		{
			ViewStack = viewStack;
			AdsToolsController = adsToolsController;
		}

		protected virtual bool LogToReport
		{
			get
			{
				return true;
			}
		}

		protected virtual bool ShowAds
		{
			get
			{
				return false;
			}
		}

		protected IViewStack ViewStack { get; private set; }

		public override void Close(bool forcibly = false)
		{
			// A stackable view that is not on top falls into neither branch, so the call does
			// nothing.
			if(ViewStack.Any() && _isStackable && !forcibly)
			{
				if (ViewStack.Peek() == this)
				{
					ViewStack.Pop();

					Hide();

					if (ViewStack.Any())
					{
						ViewStack.Peek().ShowView();
					}

					OnClosed();
					return;
				}
			}
			else
			{
				Hide();

				if(forcibly)
					OnForciblyClosed();
				else
					OnClosed();
			}
		}

		public sealed override void ShowView()
		{
			ShowView(false);
		}

		protected virtual void OnEscapePressed()
		{
			Close();
		}

		protected virtual void OnClosed()
		{
			if (Closed != null)
			{
				Closed();
			}
		}

		/// <summary>
		/// Forced closes drop subscribers without raising Closed.
		/// </summary>
		protected virtual void OnForciblyClosed()
		{
			Closed = null;
		}

		protected void ProcessEscape(bool process)
		{
			// Tracking the state keeps the handler from being added twice or removed when it is
			// absent.
			if (ProcessingEscape == process)
			{
				return;
			}

			ProcessingEscape = process;

			if (process)
			{
				((IInteractableView)View).EscapePressed += OnEscapePressed;
			}
			else
			{
				((IInteractableView)View).EscapePressed -= OnEscapePressed;
			}
		}
		#endregion

		#region Private members

		bool _isStackable;

		bool IsOnTop
		{
			get
			{
				if (!ViewStack.Any())
				{
					return false;
				}

				return ViewStack.Peek() == this;
			}
		}

		protected void SetAdsState()
		{
			if (ShowAds)
			{
				AdsToolsController.ShowBanner();
			}
			else
			{
				AdsToolsController.HideBanner();
				AdsToolsController.Close();
			}
		}

		#endregion
	}
}
