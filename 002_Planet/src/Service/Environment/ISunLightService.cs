/*
 * Sun light service with enable and disable, a light offset, a settable night vision flag, weather
 * input and a fixable part of day, plus a light-level change event.
 */
using System;
using protocol;
using Zenjector.Interface;

namespace Planet.Service.Environment
{
	public interface ISunLightService : IReleasable
	{
		event Action LightLevelChanged;

		float LightOffset { get; }
		bool NightVision { get;  set; }
		/// <summary>
		/// Nullable, so having no part of day is a valid state; FixPartOfDay also accepts null.
		/// </summary>
		pPartOfDay? PartOfDay { get; }

		void Disable();
		void Enable();
		void FixPartOfDay(pPartOfDay? partOfDay);
		void WeatherChanged(pWeatherState weatherState);
	}
}
