/*
 * Checks for overlapping GameConfigurationType bits with a bitwise AND, so a multi-bit flag
 * matches on any bit.
 */
namespace Planet.Enums.View.GameConfiguration
{
	public static class GameConfigurationTypeExtensions
	{
		public static bool HasFlagFast(this GameConfigurationType value, GameConfigurationType flag)
		{
			return (value & flag) != 0;
		}
	}
}
