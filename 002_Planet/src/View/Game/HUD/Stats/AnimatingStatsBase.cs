/*
 * Plays or rewinds one named clip on an injected Animation for a stats widget; AnimatingName,
 * settable only by subclasses, picks the clip for both methods.
 */
using Planet.Service.Localization;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.Stats
{
	public class AnimatingStatsBase : StatsViewBase, IAnimatingStatsBase
	{
		protected string AnimatingName { get; set; }

		[Specify] private UnityEngine.Animation _animation;

		public AnimatingStatsBase(TestableGameObject obj, string armor, ILocalizationService localizationService) : base(obj, armor, localizationService)
		{
			_animation.enabled = true;
		}

		public void PlayAnimation()
		{
			var animationState = _animation[AnimatingName];
			// A clip already playing forward is left running rather than restarted, while one
			// frozen at speed 0 by RewindAnimation is started again at speed 1.
			if (_animation.IsPlaying(AnimatingName) && animationState.speed > 0)
				return;

			animationState.speed = 1;
			_animation.Play(AnimatingName);
		}

		public void RewindAnimation()
		{
			_animation[AnimatingName].speed = 0;
			_animation.Play(AnimatingName);
		}
	}
}
