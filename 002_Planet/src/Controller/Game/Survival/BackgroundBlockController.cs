/*
 * Thin controller that forwards show and hide requests for a background block to its view, passing
 * the block face rectangle through unchanged. Release hands that view back as the one item the
 * caller must release.
 */
using System.Collections.Generic;
using Planet.View.Game.Survival;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Controller.Game.Survival
{
    public class BackgroundBlockController : IBackgroundBlockController
    {
        private readonly IBackgroundBlockView _backgroundBlockView;

        public BackgroundBlockController(IBackgroundBlockView backgroundBlockView)
        {
            _backgroundBlockView = backgroundBlockView;
        }

        public void Hide()
        {
            _backgroundBlockView.Hide();
        }

        public void Show(UnityEngine.Rect blockFace)
        {
            _backgroundBlockView.Show(blockFace);
        }

        public IList<IReleasable> Release()
        {
            return new List<IReleasable>
            {
                _backgroundBlockView
            };
        }
    }
}
