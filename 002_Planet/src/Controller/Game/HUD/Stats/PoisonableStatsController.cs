/*
 * Animating stats controller that adds a value setter with highlight and poison flags. All three
 * values are passed straight to the view, and isPoisoned defaults to false.
 */
using Planet.View.Game.HUD.Stats;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.Stats
{
    public class PoisonableStatsController : AnimatingControllerBase, IPoisonableStatsController
    {
        private readonly IPoisonableStatsBase _view;

        public PoisonableStatsController(IPoisonableStatsBase view)
            : base(view)
        {
            _view = view;
        }

        public void SetValue(int val, bool highLighted, bool isPoisoned = false)
        {
            _view.SetValue(val, highLighted, isPoisoned);
        }
    }
}
