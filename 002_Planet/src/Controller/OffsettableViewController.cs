using Planet.Ads;
using Planet.Controller.Shared.AdsTools;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View;

namespace Planet.Controller
{
	/// <summary>
	/// A base controller for <see cref="T:Planet.View.IOffsettableView" /> views.
	/// </summary>
	public abstract class OffsettableViewController : InteractableViewController
	{
		/// <inheritdoc />
		/// <summary>
		/// Gets a value indicating whether the banner should be displayed.
		/// </summary>
		protected override bool ShowAds => true;

		/// <summary>
		/// Offsettable screens show the ad close button by default; modals turn it off.
		/// </summary>
		protected bool ShowsCloseAdsButton { get; set; }

		private readonly IAdsToolsController _adsToolsController;

		private int _offset;
		private OffsetDirection _offsetDirection;
		private bool _bannerHidden;

		/// <inheritdoc />
		/// <summary>
		/// Creates an instance of <see cref="T:Planet.Controller.OffsettableViewController" /> class.
		/// </summary>
		/// <param name="viewStack">The view stack instance.</param>
		/// <param name="adsToolsController">The ads tools controller instance.</param>
		/// <param name="view">The offsettable view instance.</param>
		protected OffsettableViewController(IViewStack viewStack, IAdsToolsController adsToolsController,
			IOffsettableView view) : base(viewStack, adsToolsController, view)
		{
			_adsToolsController = adsToolsController;

			ShowsCloseAdsButton = true;
		}

		private void AdsToolsControllerOnBannerAdDisplayed(Vector2i closeButtonPosition)
		{
			_bannerHidden = false;

			// Banner events are ignored while this controller is not handling escape.
			if (!ProcessingEscape)
				return;

			if (ShowsCloseAdsButton)
				_adsToolsController.ShowCloseButton(closeButtonPosition);
			else
				_adsToolsController.HideCloseButton();

			SetOffset();
		}

		private void AdsToolsControllerOnBannerAdFailedToLoad()
		{
			_bannerHidden = true;

			if (!ProcessingEscape)
				return;

			SetOffset(0, OffsetDirection.None);
			_adsToolsController.HideCloseButton();
		}

		private void AdsToolsControllerOnBannerAdHid()
		{
			_bannerHidden = true;

			if (!ProcessingEscape)
				return;

			SetOffset(0, OffsetDirection.None);
			_adsToolsController.HideCloseButton();
		}

		/// <inheritdoc />
		/// <summary>
		/// Hides the view.
		/// </summary>
		public override void Hide()
		{
			AdsToolsController.BannerAdHid -= AdsToolsControllerOnBannerAdHid;
			AdsToolsController.BannerAdDisplayed -= AdsToolsControllerOnBannerAdDisplayed;
			AdsToolsController.BannerAdFailedToLoad -= AdsToolsControllerOnBannerAdFailedToLoad;

			base.Hide();
		}

		/// <inheritdoc />
		/// <summary>
		/// Performs after the window was closed.
		/// </summary>
		public override void OnModalWindowClosed()
		{
			base.OnModalWindowClosed();

			SetOffset();
		}

		/// <inheritdoc />
		/// <summary>
		/// Shows the view.
		/// </summary>
		/// <param name="nonStackable">
		/// If <c>true</c>, than the view won't be added to the stack.
		/// If <c>false</c>, than the view will be added to the stack.
		/// </param>
		public override void ShowView(bool nonStackable)
		{
			if (View.IsShown)
				return;

			// Subscribes before the base shows the view, so a banner event raised while showing is
			// not missed.
			Subscribe();
			base.ShowView(nonStackable);

			SetOffset();
		}

		/// <summary>
		/// Sets the View's offset.
		/// </summary>
		/// <param name="offset">The offset to apply to the view.</param>
		/// <param name="offsetDirection">The direction of the offset.</param>
		protected void SetOffset(int offset, OffsetDirection offsetDirection = OffsetDirection.None)
		{
			// A zero offset is ignored while banners are enabled and not hidden, so a passing zero
			// does not undo a banner offset already set.
			if (offset == 0 && ShowAds && AdsToolsController.BannerAdsEnabled && !_bannerHidden)
				return;

			_adsToolsController.SetBackgroundSize(offset, offsetDirection);

			// The ad background is still resized, but the view is only moved when the offset
			// really changes.
			if (offset == _offset)
				return;

			_offset = offset;

			// With a zero offset the last direction is kept.
			if (offset > 0)
				_offsetDirection = offsetDirection;

			((IOffsettableView) View).SetOffset(offset, _offsetDirection);
		}

		/// <summary>
		/// Subscribes to the needed events.
		/// </summary>
		protected void Subscribe()
		{
			AdsToolsController.BannerAdHid += AdsToolsControllerOnBannerAdHid;
			AdsToolsController.BannerAdDisplayed += AdsToolsControllerOnBannerAdDisplayed;
			AdsToolsController.BannerAdFailedToLoad += AdsToolsControllerOnBannerAdFailedToLoad;
		}

		private void SetOffset()
		{
			if (!ShowAds)
				return;

			if (AdsToolsController.BannerAdsEnabled && AdsToolsController.BannerConfiguration != null)
				SetOffset(AdsToolsController.BannerConfiguration.First, AdsToolsController.BannerConfiguration.Second);
			else
				SetOffset(0, OffsetDirection.None);
		}
	}
}
