/*
 * Shows a picture with tip texts inside a progress-bar panel and forwards its button and picture
 * clicks as events. SetNextTip stores a tip id and game type, and SetTip fills the labels from the
 * "Tips" localization entries and loads the picture from Images/Tips. Survival tips use the inner
 * labels over the picture. Other game types use the center label, with optional left and right
 * labels, and fall back to ShowBackground when no center text exists. SetOffset and the sprite's
 * first change rerun SetTip. Close clears the tip so that later reruns do nothing.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Planet.Ads;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.ProgressBar
{
	public abstract class SliderView : OffsettableView, ISliderView
	{
		[Specify("Background")]
		private UISprite _background = default;

		[Specify("Background/CenterLabel")]
		private UILabel _centerLabel = default;

		[Specify("Background/Sprite/LeftLabel")]
		private UILabel _leftInnerLabel = default;

		[Specify("Background/LeftLabel")]
		private UILabel _leftLabel = default;

		[Specify("Background/Sprite/RightLabel")]
		private UILabel _rightInnerLabel = default;

		[Specify("Background/RightLabel")]
		private UILabel _rightLabel = default;

		[Specify("Background/Sprite")]
		private UITexture _sprite = default;

		[Specify("Background/Sprite/TopRightLabel")]
		private UILabel _topRightInnerLabel = default;

		[Specify("Background/BackButton")]
		protected UIButtonAdv BackButton = default;

		[Specify("Background/NextButton")]
		protected UIButtonAdv NextButton = default;

		[Specify("Background/PrevButton")]
		protected UIButtonAdv PrevButton = default;

		/// <summary>
		/// Both are captured once in the constructor. Each layout change starts from a copy of
		/// them, so adjustments do not pile up across tips.
		/// </summary>
		private readonly AnchorAdvanced _originalCenterLabelAnchors;
		private readonly AnchorAdvanced _originalSpriteAnchors;
		private GlobalGameType _gameType;
		/// <summary>
		/// Set by SetOffset. While it is true, EnlargeSprite leaves the center label's anchors
		/// alone.
		/// </summary>
		private bool _isOffsetting = false;
		/// <summary>
		/// int.MinValue means no tip is set, and SetTip returns at once. Close restores this value.
		/// </summary>
		private int _tipId = int.MinValue;

		protected SliderView(TestableGameObject obj, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService) : base(obj,localizationService)
		{
			UIEventListener.Get(_sprite.gameObject).onClick += go => SpriteOnClick();

			_originalCenterLabelAnchors = _centerLabel.GetAnchorsAdvanced();
			_originalSpriteAnchors = _sprite.GetAnchorsAdvanced();

			_background.SetAnchor(uiRootInheritor.Transform);

			NextButton.Clicked += NextButtonOnClicked;
			PrevButton.Clicked += PrevButtonOnClicked;
			BackButton.Clicked += BackButtonOnClicked;
		}

		public event Action<bool> ButtonClicked;
		public event Action SpriteClicked;

		public override void SetOffset(int offset, OffsetDirection offsetDirection)
		{
			// A zero or negative offset counts as not offsetting.
			_isOffsetting = offset > 0;
			base.SetOffset(offset, offsetDirection);
			// Lays the tip out again after the base class has applied the offset.
			SetTip();
		}

		public void SetNextTip(int tipId, GlobalGameType gameType)
		{
			_tipId = tipId;
			_gameType = gameType;
			SetTip();
		}

		public void ShowBackground()
		{
			// Hides both arrows and every label. It then stretches the picture to the center
			// label's bottom target with 24-unit insets and shows a generic image. A 512×256
			// texture gives an aspect ratio of 2.0.
			NextButton.Enabled = PrevButton.Enabled = false;
			_centerLabel.enabled = _rightLabel.enabled = _leftLabel.enabled = false;
			_leftInnerLabel.enabled = _rightInnerLabel.enabled = _topRightInnerLabel.enabled = false;
			_sprite.SetAnchorAdvanced(
				new AnchorAdvanced(_originalSpriteAnchors)
				{
					Bottom = _centerLabel.bottomAnchor.target,
					BottomAbsolute = 24,
					TopAbsolute = -24,
				}
			);

			Texture2D texture = Resources.Load<Texture2D>("Images/ProgressbarPicture");
			_sprite.mainTexture = texture;
			_sprite.aspectRatio = texture.width / (float)texture.height;
		}

		public override void Close()
		{
			// Resets the sentinel so that later offset or sprite-change calls do not redraw the
			// old tip.
			_tipId = int.MinValue;
			_sprite.mainTexture = null;
			base.Close();
		}

		protected virtual void BackButtonOnClicked()
		{
			OnEscapePressed();
		}

		private void NextButtonOnClicked() => OnButtonClicked(true);

		private void PrevButtonOnClicked() => OnButtonClicked(false);

		protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
		{
			// Only the background takes part in offsetting, for either direction.
			return new List<OriginalAnchor>
			{
				new OriginalAnchor(_background, true),
			};
		}

		private void EnlargeSprite()
		{
			// When not offsetting, adds the left label's height to the center label's top offset.
			// The picture's bottom is then anchored to the center label, so the picture fills the
			// space left by the hidden side labels.
			if (!_isOffsetting)
			{
				var newCenterLabelAnchors = new AnchorAdvanced(_originalCenterLabelAnchors);
				newCenterLabelAnchors.TopAbsolute += _leftLabel.height;
				_centerLabel.SetAnchorAdvanced(newCenterLabelAnchors);
			}

			_sprite.SetAnchorAdvanced(new AnchorAdvanced(_originalSpriteAnchors)
			{
				Bottom = _centerLabel.transform,
			});
		}

		private void OnButtonClicked(bool next)
		{
			// Copying the delegate to a local keeps the null check and the call on the same value.
			Action<bool> handler = ButtonClicked;
			handler?.Invoke(next);
		}

		private void OnSpriteClicked()
		{
			Action handler = SpriteClicked;
			handler?.Invoke();
		}

		private void SetTip()
		{
			if (_tipId == int.MinValue)
			{
				return;
			}

			// SpriteOnChange reruns SetTip once on the sprite's next change and then clears
			// onChange.
			_sprite.onChange += SpriteOnChange;
			NextButton.gameObject.SetActive(true);
			PrevButton.gameObject.SetActive(true);
			_centerLabel.enabled = true;
			// Restores the original anchors first, so a repeated call starts from the same layout.
			_sprite.SetAnchorAdvanced(_originalSpriteAnchors);
			_centerLabel.SetAnchorAdvanced(_originalCenterLabelAnchors);
			if (_gameType == GlobalGameType.Survival)
			{
				_rightLabel.enabled=_leftLabel.enabled = false;
				_centerLabel.text = string.Empty;

				// Tip 3 looks up "Survival_3", then "Survival_3_Right" with warning: true. A
				// failed right lookup leaves the right label empty.
				LangResources.TryGet(out string resultL, $"{_gameType}_{_tipId}", "Tips");
				if (!LangResources.TryGet(out string resultR, $"{_gameType}_{_tipId}_Right", "Tips", warning: true))
				{
					resultR = null;
				}

				_leftInnerLabel.enabled = _rightInnerLabel.enabled = true;
				_leftInnerLabel.text = resultL;
				_rightInnerLabel.text = resultR;
				if (string.IsNullOrEmpty(resultR))
				{
					// With no right text, the left label reaches the right label's right edge.
					// Otherwise a right label at leftAnchor.relative 0.6 puts the left label's
					// right anchor at 0.4.
					_leftInnerLabel.rightAnchor.relative = _rightInnerLabel.rightAnchor.relative;
				}
				else
				{
					_leftInnerLabel.rightAnchor.relative = 1 - _rightInnerLabel.leftAnchor.relative;
				}

				
				// The top-right label is shown only when its "_TopRight" entry exists.
				_topRightInnerLabel.enabled = LangResources.TryGet(out string resultTR, $"{_gameType}_{_tipId}_TopRight", "Tips", warning: true);
				if (_topRightInnerLabel.enabled)
				{
					_topRightInnerLabel.text = resultTR;
				}

				EnlargeSprite();
			}
			else
			{
				// Without center text the method shows the generic background and returns before
				// any tip image is loaded.
				if (!LangResources.TryGet(out string resultC, $"{_gameType}_{_tipId}", "Tips"))
				{
					SLogger.LogWarning(SLogger.LogComponents.GUI, () => $"{_gameType} hasn't Central label. Only Survival mode doesn't have it.");

					ShowBackground();
					return;
				}
				_leftInnerLabel.enabled = _rightInnerLabel.enabled = _topRightInnerLabel.enabled = false;

				_centerLabel.text = resultC;
				// Side labels appear only when a "_Left" entry exists. The right text is then
				// looked up as well.
				if (LangResources.TryGet(out string resultL, $"{_gameType}_{_tipId}_Left", "Tips"))
				{
					LangResources.TryGet(out string resultR, $"{_gameType}_{_tipId}_Right", "Tips");

					_leftLabel.text = resultL;
					_rightLabel.text = resultR;
					_rightLabel.enabled = _leftLabel.enabled = true;
				}
				else
				{
					_rightLabel.enabled = _leftLabel.enabled = false;
					EnlargeSprite();
				}
			}

			// Tip 3 in Survival loads "Images/Tips/Survival/3".
			Texture2D texture = Resources.Load<Texture2D>($"Images/Tips/{_gameType}/{_tipId}");
			_sprite.mainTexture = texture;
			_sprite.aspectRatio = texture.width / (float)texture.height;

			// Takes the picture's width at its current height, subtracts the NGUI screen
			// resolution's X, and converts the excess back to height. With height 600, aspect 2
			// and X 1000, this gives ceil(200 / 2) = 100.
			int offset = MathU.CeilToInt((_sprite.height * _sprite.aspectRatio - Tools.Tools.NGUIScreenResolution.X) / _sprite.aspectRatio);
			if (offset > 0)
			{
				// Starts from the current anchors, so the offset adds to what the branches above
				// set.
				AnchorAdvanced centerLabelAnchors = new AnchorAdvanced(_centerLabel.GetAnchorsAdvanced());
				centerLabelAnchors.TopAbsolute += offset;
				_centerLabel.SetAnchorAdvanced(centerLabelAnchors);
			}
		}

		private void SpriteOnChange()
		{
			SetTip();

			// Assigning null removes every onChange handler, including the one SetTip has just
			// added. This stops the rerun from repeating.
			_sprite.onChange = null;
		}

		private void SpriteOnClick() => OnSpriteClicked();
	}
}
