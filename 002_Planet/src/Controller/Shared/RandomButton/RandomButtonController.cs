/*
 * Wraps a random-button view: the view's clicks are re-raised as this controller's Clicked event,
 * and display parameters pass straight through to the view. The last anchor passed to
 * SetParameters is kept as the base position, and SetOffset shifts the button vertically from it.
 * Release detaches subscribers and hands the view back for release.
 */
using System;
using System.Collections.Generic;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.RandomButton;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Shared.RandomButton
{
	internal class RandomButtonController : ViewController, IRandomButtonController
	{
		private IRandomButtonView _view;
		private AnchorAdvanced _originalAnchor;

		public RandomButtonController(IRandomButtonView view)
			: base(view)
		{
			_view = view;

			_view.Clicked += ViewOnClicked;
		}

		public event Action Clicked;

		public void SetParameters(string text, string spriteName, bool showFrame, Color color, int animationSeconds = 0, AnchorAdvanced anchorAdvanced = null)
		{
			_view.SetParameters(text, spriteName, showFrame, color, animationSeconds);

			if (anchorAdvanced != null)
			{
				_view.SetAnchor(anchorAdvanced);
				// SetOffset builds on this stored anchor, so it needs an earlier SetParameters
				// call with a non-null anchor.
				_originalAnchor = anchorAdvanced;
			}
		}

		public void SetOffset(int offset)
		{
			// A copy is shifted so the stored anchor stays unchanged and offsets don't add up:
			// with bottom 10 and top 50, SetOffset(20) gives 30 and 70, and a later SetOffset(5)
			// gives 15 and 55.
			var newAnchor = new AnchorAdvanced(_originalAnchor);
			newAnchor.BottomAbsolute += offset;
			newAnchor.TopAbsolute += offset;

			_view.SetAnchor(newAnchor);
		}

		public override IList<IReleasable> Release()
		{
			// Clearing Clicked drops all outside handlers, and the view is added to the base's
			// list so the caller releases it.
			Clicked = null;

			var uiReleasables = base.Release();
			uiReleasables.Add(_view);
			_view = null;

			return uiReleasables;
		}

		private void ViewOnClicked()
		{
			OnClicked();
		}

		private void OnClicked()
		{
			// The event is copied to a local before the null check and the call.
			Action handler = Clicked;
			handler?.Invoke();
		}
	}
}
