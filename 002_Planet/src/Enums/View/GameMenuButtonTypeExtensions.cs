/*
 * Checks whether any bit of flag is set in a GameMenuButtonType; a zero flag gives false.
 */
namespace Planet.Enums.View
{
	public static class GameMenuButtonTypeExtensions
	{
		public static bool HasFlagFast(this GameMenuButtonType value, GameMenuButtonType flag)
		{
			return (value & flag) != 0;
		}
	}
}
