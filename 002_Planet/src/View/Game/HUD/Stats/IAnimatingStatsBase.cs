/*
 * Stats view that can also play and rewind an animation.
 */
using Zenjector.Interface;

namespace Planet.View.Game.HUD.Stats
{
   public interface IAnimatingStatsBase : IStatsViewBase
   {
      void PlayAnimation();
      void RewindAnimation();
   }
}
