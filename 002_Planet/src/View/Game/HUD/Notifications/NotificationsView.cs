/*
 * Shows two kinds of HUD text. The center label pops by scaling from zero to full size over one
 * second, then hides. The top label can fade out after a three second delay. Each tween is tagged
 * with its label, so DOTween.Kill on that label cancels the running animation before a new message
 * starts. IsFade tells callers when the top message has finished fading.
 */
using DG.Tweening;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Notifications
{
	public class NotificationsView : Planet.View.View, INotificationsView
	{
		/// <summary>
		/// Captured before any fade runs, so each new top message starts fully opaque again.
		/// </summary>
		private readonly Color _topLabelOriginalColor;

		[Specify("CenterLabel")]
		private UILabel _centerLabel;
		private bool _isFading;
		[Specify]
		private UIPanel _panel;
		[Specify("TopLabel")]
		private UILabel _topLabel;

		public NotificationsView([Resource("Prefabs/View/Game/HUD/Notifications", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
		{
			obj.SetActive(true);

			_centerLabel.enabled = false;

			_topLabel.enabled = false;
			_topLabel.text = string.Empty;
			_topLabelOriginalColor = _topLabel.color;
		}

		public bool IsFade { get; protected set; }

		public void Initialize(AnchorAdvanced anchorAdvanced)
		{
			_panel.SetAnchorAdvanced(anchorAdvanced);
			Show();
		}

		public void ShowCenterLabelMessage(string message)
		{
			// Killing the old pop first stops its OnComplete from hiding the new message.
			DOTween.Kill(_centerLabel);

			_centerLabel.text = message;
			_centerLabel.gameObject.transform.localScale = Vector3.zero;
			_centerLabel.enabled = true;

			_centerLabel.gameObject.transform.DOScale(Vector3.one, 1f).SetTarget(_centerLabel).OnComplete(
				() =>
					{
						_centerLabel.enabled = false;
					}
				);
		}

		public void ShowTopLabelMessage(string description, bool fade = true)
		{
			// Reset until the new fade completes; with fade off it stays false.
			IsFade = false;
			DOTween.Kill(_topLabel);

			_topLabel.enabled = true;
			_topLabel.text = description;
			_topLabel.color = _topLabelOriginalColor;
			_isFading = fade;

			if (fade)
			{
				// The alpha goes to zero over one second after a three second delay, with the
				// color kept, so the message is gone about four seconds after it is shown.
				DOTween.To(() => _topLabel.color, x => _topLabel.color = x, new Color(_topLabel.color.r, _topLabel.color.g, _topLabel.color.b, 0), 1f)
					.SetTarget(_topLabel)
					.SetDelay(3f)
					.OnComplete(() => { IsFade = true; });
			}
		}

		public override void Close()
		{
			base.Close();
			// Killing both tweens keeps their completion callbacks from firing after the view is
			// closed.
			DOTween.Kill(_topLabel);
			DOTween.Kill(_centerLabel);

			_centerLabel.enabled = false;

			// A top message shown without fade stays enabled after Close.
			if (_isFading)
			{
				_topLabel.enabled = false;
				// The killed fade can no longer report its end, so the hidden message counts as faded.
				IsFade = true;
			}
		}
	}
}
