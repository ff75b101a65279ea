/*
 * Single entry point that creates the six environment controllers: clouds, moon, sky camera,
 * stars, sun and weather.
 */
using Planet.Controller.Environment;
using Planet.Tools;

namespace Planet.Model.Environment
{
	public interface IEnvironmentControllersFactory
	{
		ICloudsController CreateCloudsController();
		IMoonController CreateMoonController();
		ISkyCameraController CreateSkyCameraController();
		IStarsController CreateStarsController();
		ISunController CreateSunController();
		IWeatherController CreateWeatherController();
	}
}
