/*
 * Checks whether any bit of flag is set in a ReadyFlags value; a zero flag gives false.
 */
namespace Planet.Enums.View
{
	public static class ReadyFlagsExtensions
	{
		public static bool HasFlagFast(this ReadyFlags value, ReadyFlags flag)
		{
			return (value & flag) != 0;
		}
	}
}
