/*
 * Base view for toolbox windows. It anchors the window background between the UI root and the
 * hotbar, wires the close button to OnEscapePressed, and adapts OffsettableView offsets. For a top
 * offset the background is the one anchor reported; a bottom offset reports none.
 */
using System;
using Planet.Ads;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HotbarView;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Game.Toolbox
{
	public class ToolboxWindowView : OffsettableView, IToolboxViewBase
	{
		protected UISprite Background => _background;
		protected UISprite BackgroundInner => _backgroundInner;
		protected UILabel Label => _label;
		protected UISprite TopStrip => _topStrip;

		[Specify] private UISprite _background;
		[Specify("BackgroundInner")] private UISprite _backgroundInner;
		[Specify("BackgroundInner/TopStrip/CloseButton")] private UIButtonAdv _closeButton;
		[Specify("BackgroundInner/TopStrip/Label")] private UILabel _label;
		[Specify("BackgroundInner/TopStrip")] private UISprite _topStrip;

		public ToolboxWindowView(TestableGameObject obj, IUIRootInheritor uiRoot, IHotbarView hotbarView,
			ILocalizationService localizationService) : base(obj, localizationService)
		{
			// The hotbar widget's transform is one of the four anchor targets, so the background's
			// placement depends on the hotbar as well as on the UI root.
			_background.SetAnchorAdvanced(new AnchorAdvanced(uiRoot.Transform, uiRoot.Transform, hotbarView.Widget.cachedTransform, uiRoot.Transform,
				new[] {-1, 1, 0, 1}, NGUIExtensions.AnchorRelative.LeftRightTop));
			_closeButton.Clicked += CloseButtonOnClicked;
		}

		public override System.Collections.Generic.IList<Zenjector.Interface.IReleasable> Release()
		{
			_closeButton.Clicked -= CloseButtonOnClicked;
			return base.Release();
		}

		public override void SetOffset(int offset, OffsetDirection offsetDirection)
		{
			// The offset is divided by the parent's x scale and truncated, so 101 with a scale of
			// 2 gives 50. The inner background is then re-anchored.
			base.SetOffset((int) (offset / Obj.Transform.Parent.LocalScale.x), offsetDirection);
			_backgroundInner.ResetAndUpdateAnchors();
		}

		private void CloseButtonOnClicked()
		{
			OnEscapePressed();
		}

		protected override System.Collections.Generic.List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
		{
			switch (offsetDirection)
			{
				case OffsetDirection.Top:
					return new System.Collections.Generic.List<OriginalAnchor>
					{
						new OriginalAnchor(_background, true)
					};
				case OffsetDirection.Bottom:
					return null;
				default:
					// Any direction other than Top or Bottom throws.
					throw new ArgumentOutOfRangeException(nameof(offsetDirection), offsetDirection, null);
			}
		}
	}
}
