/*
 * Permanent effect that adds one health every 50 ticks while enabled and subscribed to the time
 * controller.
 */
using LibNbt.Tags;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class InfinityRegenerationStatusEffect : InfinityStatusEffect
	{
		protected override protocol.pStatusEffectType EffectType => protocol.pStatusEffectType.REGENERATION;

		private const int TicksBetweenApplyEffect = 50;

		/// <summary>
		/// The counter is not reset on disable, so re-enabling continues a partial count.
		/// </summary>
		private int _ticks;
		private readonly IToolsService _toolsService;

		public InfinityRegenerationStatusEffect(IToolsService toolsService)
		{
			_toolsService = toolsService;
		}

		private void TimeControllerOnTick()
		{
			_ticks++;
			if (_ticks >= TicksBetweenApplyEffect)
			{
				LivingEntity.Health += 1f;
				_ticks = 0;
			}
		}

		protected override void OnDisable()
		{
			_toolsService.TimeController.Tick -= TimeControllerOnTick;
		}

		/// <summary>
		/// The base SetActive calls this only on an actual change, so the handler is added once per
		/// enable.
		/// </summary>
		protected override void OnEnable()
		{
			_toolsService.TimeController.Tick += TimeControllerOnTick;
		}
	}
}
