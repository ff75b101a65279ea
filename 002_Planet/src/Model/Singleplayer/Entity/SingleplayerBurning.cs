/*
 * Tracks whether the owner entity is on fire and deals fire damage while it burns. Enable hooks
 * TimeControllerOnTick to the time controller's Tick. Each tick can put out the fire when its time
 * runs out or the owner is in water or rain. It sets sun-sensitive owners alight under full sky
 * light by day, and owners in lava or flammable and not immune. LoadFromNbt only stores the saved
 * "Fire" flag, and Enable applies it through IsBurning, so loading must come before Enable.
 */
using System;
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Enums.Environment;
using Planet.Model.Environment;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Singleplayer.Weather;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerBurning : BaseEntityComponent, ISingleplayerBurning
    {
        /// <summary>
        /// Burn length in seconds; the tick check multiplies it by 20, so 8 s lasts 160 ticks.
        /// </summary>
        private const float DefaultBurningTime = 8f;

        private static readonly string FireResistanceEffectName = pStatusEffectType.FIRE_RESISTANCE.FastToString();

        private readonly IToolsService _toolsService;
        private readonly IWeatherSettings _weatherSettings;
        private IWeatherService _weatherService;

        private bool _isBurning;
        /// <summary>
        /// Tick at which the current timed burn began; -1 means no timer runs, so the burn cannot
        /// expire.
        /// </summary>
        private long _burningStart = -1;
        private float _burningTime = DefaultBurningTime;
        private bool _isEnable;
        private long _lastFireDamage;
        /// <summary>
        /// Value read by LoadFromNbt, kept until Enable applies it.
        /// </summary>
        private bool _loadedBurningValue;

        public SingleplayerBurning(IToolsService toolsService, IWeatherService weatherService, IWeatherSettings weatherSettings)
        {
            _toolsService = toolsService;
            _weatherService = weatherService;
            _weatherSettings = weatherSettings;
        }

        public event Action ChangeBurning;

        public virtual bool IsBurning
        {
            get { return _isBurning; }
            set
            {
                if (_isBurning != value)
                {
                    // While fire resistance is active, a request to start burning leaves the flag
                    // unchanged, but the timer is still reset and ChangeBurning still fires;
                    // turning burning off always takes effect.
                    var fireResistActive = Owner.StatusEffectsFactory.GetProcessor<FireResistStatusEffect>(FireResistanceEffectName).IsActive;
                    if (!fireResistActive || !value)
                        _isBurning = value;

                    // A started burn stamps the current tick; every other case clears the timer
                    // and drops any custom length from SetBurningTime back to 8 s.
                    if (value && !fireResistActive)
                        _burningStart = _toolsService.TimeController.Ticks;
                    else
                    {
                        _burningStart = -1;
                        _burningTime = DefaultBurningTime;
                    }

                    OnChangeBurning();
                }
            }
        }

        public override IList<IReleasable> Release()
        {
            Disable();

            _weatherService = null;

            return base.Release();
        }

        public void Disable()
        {
            // The _isEnable guard keeps the tick handler from being added twice or removed when it
            // was never added.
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
                // Applies the state read by LoadFromNbt; without a load it is false.
                IsBurning = _loadedBurningValue;
            }
        }

        public void LoadFromNbt(NbtCompound compound)
        {
            // Any stored byte other than 1 loads as not burning.
            _loadedBurningValue = compound.Get<NbtByte>("Fire").Value == 1;
        }

        public void SaveToNbt(List<NbtTag> tags)
        {
            tags.Add(new NbtByte("Fire", (byte) (IsBurning ? 1 : 0)));
        }

        /// <summary>
        /// Length in seconds for the current burn; it returns to the default when burning stops.
        /// </summary>
        public void SetBurningTime(float time)
        {
            _burningTime = time;
        }

        private void TimeControllerOnTick()
        {
            // While the owner is missing, dead, disabled or fire resistant, nothing happens this
            // tick: no putting out and no damage.
            if (Owner == null || !Owner.IsAlive || !Owner.Enabled ||
                Owner.StatusEffectsFactory.GetProcessor<FireResistStatusEffect>(FireResistanceEffectName).IsActive) return;

            if (Owner.IsBurning && _burningStart != -1)
            {
                // Example: a default burn that starts at tick 1000 ends on the first tick at or
                // after 1160, or sooner in water or rain.
                if (_toolsService.TimeController.Ticks - _burningStart >= _burningTime * 20f ||
                    Owner.IsInWater || OwnerUnderRain())
                    IsBurning = false;
            }

            if (Owner.IsAfraidOfSunlight)
            {
                var skyLight = Owner.Map.GetBlockData(Owner.Position3I).SkyLight;
                if (_isBurning)
                {
                    if (OwnerUnderRain())
                        IsBurning = false;
                    else if (skyLight == 15 && _burningStart != -1)
                        _burningStart = -1;
                    else if (skyLight < 15 && _burningStart == -1)
                        _burningStart = _toolsService.TimeController.Ticks;
                }
                else if (skyLight == 15 &&
                         !Owner.IsInWater &&
                         _toolsService.TimeController.IsDay &&
                         !OwnerUnderRain())
                    IsBurning = true;
            }

            // && binds tighter than ||: lava, or (not immune and flammable). This re-ignites on
            // every tick, so the fire cannot time out while the condition holds.
            if (Owner.IsInLava || !Owner.IsImmuneToFire && Owner.IsFlammable)
                IsBurning = true;

            // Damage needs a gap strictly greater than 20 ticks: a hit at tick 100 allows the next
            // one at 121.
            if (IsBurning && _toolsService.TimeController.Ticks - _lastFireDamage > 20)
            {
                _lastFireDamage = _toolsService.TimeController.Ticks;
                Owner.DamageEntity(1, pDamageType.FIRE);
            }
        }

        private void OnChangeBurning()
        {
            // With no subscriber, an error is logged instead of an exception being thrown.
            if (ChangeBurning != null)
                ChangeBurning();
            else
                SLogger.LogError(SLogger.LogComponents.Mobs, "There is no subscribers to ChangeBurning event");
        }

        private bool OwnerUnderRain()
        {
            // Rain counts only if the owner's block sees the sky, it is raining, and the
            // precipitation type at the owner's chunk and height is rain.
            return Owner.Map.CanBlockSeeTheSky(Owner.Position3I) &&
                   _weatherService.IsRain &&
                   _weatherSettings.GetPrecipitationTypeForBlock(Owner.Map.GetChunk(Owner.ChunkPosition), (short) Owner.Position3I.Y) == WeatherType.Rain;
        }
    }
}
