/*
 * Stats controller whose view can animate: PlayAnimation starts the animation on demand, and
 * ShowView rewinds it after the base show so a newly shown view starts from the beginning.
 */
using Planet.View.Game.HUD.Stats;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.Stats
{
    public class AnimatingControllerBase : StatsController, IAnimatingStatsController
    {
        private readonly IAnimatingStatsBase _view;

        public AnimatingControllerBase(IAnimatingStatsBase view)
            : base(view)
        {
            _view = view;
        }

        public void PlayAnimation()
        {
            _view.PlayAnimation();
        }

        public override void ShowView()
        {
            base.ShowView();
            _view.RewindAnimation();
        }
    }
}
