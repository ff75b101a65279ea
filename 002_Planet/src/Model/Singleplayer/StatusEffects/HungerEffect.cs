/*
 * Lasting effect that lowers a survival player's hunger by one at a repeating interval, as long as
 * the hunger level is above zero. After each check it lets the base countdown continue.
 */
using System.Collections.Generic;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Tools;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class HungerEffect : EatLastingEffect
	{
		protected override protocol.pStatusEffectType EffectType => protocol.pStatusEffectType.HUNGER;

		private ISurvivalSingleplayerPlayer _singleplayerPlayer;

		/// <summary>
		/// Base interval in ticks, divided by level + 1 with integer division, so level 0 fires
		/// every 25 ticks and level 1 every 12.
		/// </summary>
		private const int TicksBetweenApplyEffect = 25;

		public HungerEffect(IToolsService toolsService, IStatusEffectService statusEffectService) : base(toolsService, statusEffectService)
		{
		}

		public override void Initialize(ILivingEntity livingEntity)
		{
			_singleplayerPlayer = livingEntity as ISurvivalSingleplayerPlayer;
			base.Initialize(livingEntity);
		}

		public override IList<IReleasable> Release()
		{
			_singleplayerPlayer = null;
			return base.Release();
		}

		protected override void TimeControllerOnTick()
		{
			var ticksBetweenApplyEffect = TicksBetweenApplyEffect / (Data.Value.Level + 1);
			// Elapsed ticks equal DurationPerTicks minus TicksLeft, so the check passes on each
			// multiple of the interval.
			if (((Data.Value.DurationPerTicks - Data.Value.TicksLeft) % ticksBetweenApplyEffect) == 0)
			{
				if (_singleplayerPlayer.Hunger.HungerLevel > 0)
				{
					_singleplayerPlayer.Hunger.Hunger(1);
				}
			}
			base.TimeControllerOnTick();
		}
	}
}
