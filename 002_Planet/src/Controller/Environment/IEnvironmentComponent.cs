/*
 * Lets an environment part take a fixed, nullable part of day.
 */
using protocol;

namespace Planet.Controller.Environment
{
	public interface IEnvironmentComponent
	{
		void FixPartOfDay(pPartOfDay? partOfDay);
	}
}
