/*
 * Base for HUD stat bars: the value, the scale and the current value all go to the stats view
 * given to the constructor.
 */
using System.Collections.Generic;
using Planet.Service.Tools;
using Planet.View.Game.HUD.Stats;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.Stats
{
    public abstract class StatsController : ViewController, IStatsController
    {
        private IStatsViewBase _view;

        protected StatsController(IStatsViewBase view)
            : base(view)
        {
            _view = view;
        }

        public int CurrentValue
        {
            get { return _view.CurrentValue; }
        }

        public UIWidget Widget
        {
            get { return ((IStatsViewBase)View).Widget; }
        }

        /// <summary>
        /// Adds the view to the base release list and drops the reference, so CurrentValue,
        /// SetScale and SetValue must not be called after Release.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            IList<IReleasable> releasables = base.Release(); 
            releasables.Add(_view);
            _view = null;
            return releasables;
        }

        public void SetScale(int freeSize)
        {
            _view.SetScale(freeSize);
        }

        public void SetValue(int value)
        {
            _view.SetValue(value);
        }
    }
}
