/*
 * Hurts its owner while it stands in water, or in rain under open sky. Once enabled, it listens to
 * the time controller's tick, counts consecutive wet ticks and deals 1 drowning damage each time
 * the count reaches 20.
 */
using System.Collections.Generic;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Weather;
using Planet.Service.Tools;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerWaterDamage : BaseEntityComponent, ISingleplayerWaterDamage
    {
        private readonly IToolsService _toolsService;
        private readonly IWeatherService _weatherService;

        private bool _isEnable;
        private float _ticksAtWater;

        public SingleplayerWaterDamage(IToolsService toolsService, IWeatherService weatherService)
        {
            _toolsService = toolsService;
            _weatherService = weatherService;
        }
        
        public override IList<IReleasable> Release()
        {
            // Unhooks the tick handler on release even if Disable was already called.
            _toolsService.TimeController.Tick -= TimeControllerOnTick;

            return base.Release();
        }

        public void Disable()
        {
            // The flag guard keeps Enable and Disable from adding or removing the tick handler
            // twice, so repeated calls change nothing.
            if (_isEnable)
            {
                _isEnable = false;
            
                _toolsService.TimeController.Tick -= TimeControllerOnTick;
            }
        }
        
        public void Enable()
        {
            if (!_isEnable)
            {
                _isEnable = true;
            
                _toolsService.TimeController.Tick += TimeControllerOnTick;
            }
        }

        private void TimeControllerOnTick()
        {
            // Rain counts only where the owner's block can see the sky. Any dry tick resets the
            // count, so damage needs an unbroken run of wet ticks.
            if (Owner.IsInWater || (_weatherService.IsRain && Owner.Map.CanBlockSeeTheSky(Owner.Position3I)))
            {
                // The increment happens after the comparison. Counts 0 to 19 pass, and the 21st
                // straight wet tick sees 20, deals damage and resets. Damage then repeats every 21
                // wet ticks.
                if (_ticksAtWater++ >= 20)
                {
                    Owner.DamageEntity(1, pDamageType.DROWN);
                    _ticksAtWater = 0;
                }
            }
            else
            {
                _ticksAtWater = 0;
            }
        }
    }
}
