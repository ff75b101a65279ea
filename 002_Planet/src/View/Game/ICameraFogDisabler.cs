using Zenjector.Interface;

namespace Planet.View.Game
{
	/// <summary>
	/// Keeps fog off the UI cameras; it works from the cameras' render callbacks once created.
	/// </summary>
	public interface ICameraFogDisabler : ITestableComponent
	{
	}
}
