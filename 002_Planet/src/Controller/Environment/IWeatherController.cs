/*
 * Weather contract: exposes the current protocol weather state, applies a world weather state, and
 * raises WeatherChanged carrying a weather state.
 */
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
	public interface IWeatherController: IReleasable
	{
		event System.Action<pWeatherState> WeatherChanged;
		
		pWeatherState CurrentWeatherState { get; }

		void SetActive(bool state);
		void SetWorldWeatherState(pWeatherState weatherState);
	}
}
