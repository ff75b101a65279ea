/*
 * Works out a sun light offset from the time of day and the weather, and raises LightLevelChanged
 * when it moves enough to matter. While enabled it recomputes on each time-controller tick.
 * FixPartOfDay pins the offset to a fixed value per part of day and stops the tick updates until
 * it is cleared with null. Weather changes only alter an extra offset that the next tick picks up.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Environment
{
    public class SunLightService : ISunLightService
    {
        public const int MaxLightOffset = -11;

        /// <summary>
        /// Offset per tick during dusk and dawn; about 3600 ticks from the edge of the day gives
        /// roughly MaxLightOffset.
        /// </summary>
        private const float TicksToMaxOffset = 0.00305f;

        private readonly ITimeController _timeController;
        private readonly Dictionary<pPartOfDay, float> _lightLevelByPartOfDay = new Dictionary<pPartOfDay, float>();

        private float _currentLightMapOffset;
        private bool _nightVision;
        private int _weatherLightOffset;

        public SunLightService(IToolsService toolsService)
        {
            _timeController = toolsService.TimeController;

            LightOffset = 0;
            _lightLevelByPartOfDay.Add(pPartOfDay.DAY,0);
            _lightLevelByPartOfDay.Add(pPartOfDay.NIGHT, MaxLightOffset);
            // Evening and morning are fixed halfway to night, at -5.5.
            _lightLevelByPartOfDay.Add(pPartOfDay.EVENING, MaxLightOffset / 2f);
            _lightLevelByPartOfDay.Add(pPartOfDay.MORNING, MaxLightOffset / 2f);
        }

        public event Action LightLevelChanged;

        public float LightOffset { get; private set; }

        public bool NightVision
        {
            get { return _nightVision; }
            set
            {
                // The event is raised on each set, even when the value did not change.
                _nightVision = value;
                OnLightLevelChanged();
            }
        }

        public pPartOfDay? PartOfDay { get; private set; }

        public IList<IReleasable> Release()
        {
            PartOfDay = null;
            LightLevelChanged = null;
            _timeController.Tick -= OnTick;

            return null;
        }

        public void Disable()
        {
            _timeController.Tick -= OnTick;
            // The offset goes back to 0 without raising LightLevelChanged.
            LightOffset = 0;
        }

        public void Enable()
        {
            _timeController.Tick += OnTick;

            // The offset is computed at once, so it is current before the first tick arrives.
            OnTick();
        }

        public void FixPartOfDay(pPartOfDay? partOfDay)
        {
            PartOfDay = partOfDay;

            if (PartOfDay.HasValue)
            {
                LightOffset = _lightLevelByPartOfDay[PartOfDay.Value];
                OnLightLevelChanged();
            }
        }

        /// <summary>
        /// Only the extra offset is stored; no event is raised, and the new value shows on the next
        /// tick unless the part of day is fixed.
        /// </summary>
        public void WeatherChanged(pWeatherState weatherState)
        {
            switch (weatherState)
            {
                case pWeatherState.PRECIPITATION:
                    _weatherLightOffset = -3;
                    break;
                case pWeatherState.THUNDER:
                    _weatherLightOffset = -5;
                    break;
                default:
                    _weatherLightOffset = 0;
                    break;
            }
        }

        private void OnTick()
        {
            if (PartOfDay.HasValue)
            {
                return;
            }

            var lightOffset = GetLightOffset();

            // Outside dusk and dawn an update needs a change of more than 1; during sunrise and
            // sunset every tick updates and raises the event.
            if (Mathf.Abs(LightOffset - lightOffset) > 1 || _timeController.IsSunRise || _timeController.IsSunSet)
            {
                LightOffset = lightOffset;

                OnLightLevelChanged();
            }
        }

        private float GetLightOffset()
        {
            float lightOffset;

            if (_timeController.IsDay)
            {
                lightOffset = _weatherLightOffset;
            }
            else if (_timeController.IsSunSet)
            {
                // Example: DayTicks 13000 gives (12000 - 13000) * 0.00305 = -3.05, and the darker
                // of this and the weather offset wins.
                lightOffset = Mathf.Min((12000 - _timeController.DayTicks) * TicksToMaxOffset,
                    _weatherLightOffset);
            }
            else if (_timeController.IsSunRise)
            {
                // Example: DayTicks 23000 gives (23000 - 24000) * 0.00305 = -3.05, brightening
                // toward 0 as 24000 nears.
                lightOffset = Mathf.Min((_timeController.DayTicks - 24000) * TicksToMaxOffset, _weatherLightOffset);
            }
            else
            {
                // At night the weather darkens further rather than taking the minimum, so thunder
                // gives -11 + -5 = -16.
                lightOffset = MaxLightOffset + _weatherLightOffset;
            }

            return lightOffset;
        }

        private void OnLightLevelChanged()
        {
            if (LightLevelChanged != null)
            {
                LightLevelChanged();
            }
        }
    }
}
