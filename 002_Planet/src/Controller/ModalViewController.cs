using Planet.Ads;
using Planet.Controller.Shared.AdsTools;
using Planet.Tools;
using Planet.View;

namespace Planet.Controller
{
	/// <summary>
	/// A base modal view controller.
	/// </summary>
	public abstract class ModalViewController : OffsettableViewController, IModalBaseViewController
	{
		/// <summary>
		/// A modal view stack, that contains all modal views.
		/// </summary>
		protected readonly IModalViewStack ModalViewStack;

		/// <summary>
		/// Creates an instance of <see cref="T:Planet.Controller.ModalViewController" /> class.
		/// </summary>
		/// <param name="viewStack">The view stack instance.</param>
		/// <param name="modalViewStack">The modal view stack instance.</param>
		/// <param name="adsToolsController">The ads tools controller instance.</param>
		/// <param name="view">The modal view instance.</param>
		protected ModalViewController(IViewStack viewStack, IModalViewStack modalViewStack,
			IAdsToolsController adsToolsController, IOffsettableView view)
			: base(viewStack, adsToolsController, view)
		{
			ModalViewStack = modalViewStack;

			ShowsCloseAdsButton = false;
		}

		/// <param name="nonStackable">
		/// If <c>true</c>, than the view won't be added to the stack.
		/// If <c>false</c>, than the view will be added to the stack.
		/// </param>
		public override void ShowView(bool nonStackable)
		{
			// The screen below is told before the top modal is hidden and this one is pushed, so
			// only the newest modal is visible.
			if (ViewStack.Any())
				ViewStack.Peek().OnModalWindowShown();

			if (ModalViewStack.Any())
				((ModalViewController) ModalViewStack.Peek()).Hide();

			ModalViewStack.Push(this);

			ProcessEscape(true);

			// The view is shown with the count of the screen stack.
			View.Show(ViewStack.Count);

			Subscribe();

			SetAdsState();

			// The offset is applied directly instead of through the base ShowView, so the modal
			// moves out of the banner's way each time it is shown.
			if (AdsToolsController.BannerAdsEnabled && AdsToolsController.BannerConfiguration != null)
				SetOffset(AdsToolsController.BannerConfiguration.First, AdsToolsController.BannerConfiguration.Second);
			else
				SetOffset(0, OffsetDirection.None);
		}

		/// <param name="forcibly">
		/// If <c>true</c>, than the controller will be force-closed without calling
		/// the <see cref="M:Planet.Controller.ModalViewController.OnClosed" /> event.<br />
		/// If <c>false</c>, then the controller will be closed normally.
		/// </param>
		public override void Close(bool forcibly = false)
		{
			// The modal may not be on top; then it is only hidden, and the stack is left as it is.
			var isTop = ModalViewStack.Peek() == this;

			if (!forcibly && isTop)
			{
				var modalViewController = (ModalViewController) ModalViewStack.Pop();

				// The modal underneath is shown again before the popped one is hidden, so there is
				// no frame with no modal.
				if (ModalViewStack.Any())
					ModalViewStack.Peek().ShowView();

				modalViewController.Hide();
			}

			if (ViewStack.Any())
				ViewStack.Peek().OnModalWindowClosed();

			if (!isTop || forcibly)
				Hide();

			// A forced close skips OnClosed and raises OnForciblyClosed instead.
			if (!forcibly)
				OnClosed();
			else
				OnForciblyClosed();
		}
	}
}
