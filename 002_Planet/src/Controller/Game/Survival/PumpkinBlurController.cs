/*
 * Holds a pumpkin blur view for the base ViewController and adds it to the release list. It has no
 * behaviour of its own.
 */
using System.Collections.Generic;
using Planet.View.Game.Survival;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Controller.Game.Survival
{
    class PumpkinBlurController : ViewController, IPumpkinBlurController
    {
        private IPumpkinBlurView _view;

        public PumpkinBlurController(IPumpkinBlurView view)
            : base(view)
        {
            _view = view;
        }

        public override IList<IReleasable> Release()
        {
            var list = base.Release();
            list.Add(_view);
            // Cleared after being listed, so this controller keeps no reference to a released
            // view.
            _view = null;
            return list;
        }
    }
}
