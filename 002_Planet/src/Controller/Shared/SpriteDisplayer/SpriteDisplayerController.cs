/*
 * A widget controller that shows the bad-connection sprite and anchors itself to a parent widget
 * using offsets derived from its own size.
 */
using Planet.Controller.Game.HUD;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.SpriteDisplayer;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Shared.SpriteDisplayer
{
	internal class SpriteDisplayerController : WidgetController, ISpriteDisplayerController
	{
		private readonly ISpriteDisplayerView _view;

		public SpriteDisplayerController(ISpriteDisplayerView view)
			: base(view)
		{
			_view = view;
		}

		public void ShowBadConnectionSprite()
		{
			// Repeated calls while visible neither reset the sprite nor show the view again.
			if (IsShown)
			{
				return;
			}

			_view.SetSprite("BadConnection");
			ShowView();
		}

		public override void SetAnchor(UIWidget parent)
		{
			var transform = parent.cachedTransform;

			// For a 100×40 widget the offsets are {-50, 50, -40, 0}, relative to the parent's
			// bottom.
			SetAnchor(
				new AnchorAdvanced(
					null,
					null,
					transform,
					transform,
					new[] { -(_view.Widget.width / 2), _view.Widget.width / 2, -_view.Widget.height, 0 },
					NGUIExtensions.AnchorRelative.Bottom));
		}
	}
}
