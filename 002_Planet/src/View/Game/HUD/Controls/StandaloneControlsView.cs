/*
 * Desktop HUD with a crosshair and bottom-right sneak and fly indicators; subclasses choose
 * whether fly shows. The constructor anchors the indicator widget to the UI root and saves the
 * resulting anchors. SetOffset works from those saved anchors rather than the current ones. Sneak
 * state is held in a field and mirrored into the "IconActive" and "Icon" children of the sneak
 * indicator.
 */
using Planet.Ads;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Controls
{
	using Zenjector.Interface;
	using Zenjector.Impl;

	/// <summary>
	/// Controls for desktop.
	/// </summary>
	public class StandaloneControlsView : Planet.View.View, IControlsView
	{
		/// <summary>
		/// Saved once after anchoring; SetOffset always starts from these.
		/// </summary>
		private readonly AnchorAdvanced _originalAnchors;

		private bool _isSneakMode;

		[Specify("Cross")]
		private UISprite _cross;
		[Specify("BottomRightIndicators")]
		private UIWidget _indicatorsWidget;
		[Specify("BottomRightIndicators/2.FlyIndicator")]
		protected GameObject FlyIndicator;
		[Specify("BottomRightIndicators/1.SneakIndicator")]
		protected GameObject SneakIndicator;
		[Specify("BottomRightIndicators/1.SneakIndicator/Icon")]
		protected UISprite SneakSprite;

		public StandaloneControlsView([Resource("Prefabs/View/Game/HUD/StandaloneControls", ScenePath = "UIRoot/Game", DontCreateDuplicates = true)] TestableGameObject obj, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService) : base(obj, localizationService)
		{
			// Sneak is always visible, while fly visibility is left to subclasses.
			SneakIndicator.SetActive(true);
			_indicatorsWidget.SetAnchor(uiRootInheritor.Transform);
			_originalAnchors = _indicatorsWidget.GetAnchorsAdvanced();
		}

		public bool IsSneakMode
		{
			get
			{
				return _isSneakMode;
			}
			set
			{
				// The field is stored separately, so the getter does not depend on the icon
				// objects.
				_isSneakMode = value;
				var sneakActive = SneakIndicator.transform.Find("IconActive").gameObject;
				var sneakDisabled = SneakIndicator.transform.Find("Icon").gameObject;

				// Exactly one of the two icons is active at a time.
				sneakActive.SetActive(value);
				sneakDisabled.SetActive(!value);
			}
		}

		/// <summary>
		/// Gets the button height asked for joystick.
		/// </summary>
		/// <value>The button height.</value>
		public int SneakButtonHeight
		{
			// Sprite height scaled by the widget's local y scale and truncated; a height of 40 at
			// scale 0.5 gives 20.
			get { return (int)(SneakSprite.height * _indicatorsWidget.cachedTransform.localScale.y); }
		}

		public ITransform SneakButtonTransform
		{
			get
			{
				// A new wrapper is made on each access.
				return new UnityTransform(SneakSprite.transform.gameObject);
			}
		}

		public UIWidget Widget
		{
			get { return _indicatorsWidget; }
		}

		public void EnableCross(bool value)
		{
			_cross.gameObject.SetActive(value);
		}

		public void SetOffset(int offset)
		{
			// The offset is applied to the anchors saved at construction.
			_indicatorsWidget.SetVerticalOffset(_originalAnchors, offset, false, OffsetDirection.Bottom);
		}
	}
}
