/*
 * Shared behaviour for store windows: it wires the back and buy buttons, shows and hides a spinner
 * panel, pulses the coin counter with a scale tween, and lays out the back button depending on
 * whether buying a pack is offered. The element properties are virtual so subclasses can point
 * them at their own layout. The constructor subscribes to both buttons and records the back
 * button's anchors for later layout switches.
 */
using System;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.SpinnerView;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using AnchorRelative = Planet.Tools.NGUIExtensions.NGUIExtensions.AnchorRelative;

namespace Planet.View.Store
{
    internal abstract class StoreViewBase : InteractableView, IStoreViewBase
	{
		[Specify("BuyButton")]
		protected virtual UIButtonAdv BuyButton { get; set; }

		[Specify("BuyButton/Price/Label")]
		protected virtual UILabel PriceLabel { get; set; }

		[Specify("BuyButton/Price/SaveAmount/Label")]
		protected virtual UILabel SaveAmountLabel { get; set; }

		[Specify("Header/Coins/Background/CountLabel")]
		protected virtual TweenScale TweenScale { get; set; }

		[Specify("SpinnerPanel/Background/Spinner", CreateIfMissing = true)]
		private readonly ISpinner _spinner;

		[Specify("SpinnerPanel")]
		private readonly UIPanel _spinnerPanel;

		[Specify("BackButton")]
		protected virtual UIButtonAdv BackButton { get; set; }

		private readonly AnchorAbsolute _centeredBackButtonPosition;

		private readonly AnchorAbsolute _initialBackButtonPosition;

		protected StoreViewBase(TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
		{
			BackButton.Clicked += BackButtonOnClicked;
			BuyButton.Clicked += BuyButtonOnClicked;

			// Captured once so SetBuyButtonState can put the back button back in its original
			// place.
			_initialBackButtonPosition = BackButton.Background.GetAnchorsAbsolute();

			// Alternative back-button anchors used while the buy button is disabled, taken
			// relative to the buy button's left anchor target.
			_centeredBackButtonPosition = new AnchorAbsolute(BuyButton.Background.leftAnchor.target,
				leftAbsolute: 0,
				rightAbsolute: 0,
				bottomAbsolute: 10,
				topAbsolute: 50,
				relative: new[] { 0.3445693f, 0.6566792f, 0f, 0f });
		}

		public event Action BuyPackButtonClicked;

		public void AnimateLabel(bool enlarge)
        {
            if (enlarge)
                TweenScale.to = Vector3.one*1.5f;
            else
                TweenScale.to = Vector3.one*0.5f;

            TweenScale.PlayForward();
            // When the forward tween ends it plays in reverse back to its start scale; Set
            // replaces earlier callbacks, so repeated calls do not stack them.
            EventDelegate.Set(TweenScale.onFinished, () => TweenScale.PlayReverse());
        }

		public virtual void HideSpinner()
		{
			_spinnerPanel.enabled = false;
			_spinner.Stop();
		}

		public virtual void ShowSpinner()
		{
			_spinnerPanel.enabled = true;
			_spinner.Start();
		}

		protected virtual void BackButtonOnClicked()
        {
            // The back button acts like an escape press.
            OnEscapePressed();
        }

        protected virtual void BuyButtonOnClicked()
        {
            OnBuyPackButtonClicked();
        }

		protected void SetBuyButtonState(bool state)
		{
			BuyButton.Enabled = state;
			// With the buy button enabled the back button keeps its initial anchors; without it
			// the back button moves to the alternative anchors.
			BackButton.Background.SetUnifiedAnchor(state ? _initialBackButtonPosition : _centeredBackButtonPosition);
		}

		protected void SetSaveAmount(int saveAmount)
		{
			// Clamped to 0..99, e.g. 120 shows 99 and negatives hide the badge; the label's parent
			// is toggled, so the whole badge shows or hides.
			saveAmount = MathU.Clamp(saveAmount, 0, 99);

			if (saveAmount > 0)
			{
				SaveAmountLabel.cachedTransform.parent.gameObject.SetActive(true);
				SaveAmountLabel.text = string.Format(Planet.Enums.LangResources.Store.SaveAmount, saveAmount);
			}
			else
			{
				SaveAmountLabel.cachedTransform.parent.gameObject.SetActive(false);
			}
		}

		private void OnBuyPackButtonClicked()
        {
            if (BuyPackButtonClicked != null)
                BuyPackButtonClicked();
        }
	}
}
