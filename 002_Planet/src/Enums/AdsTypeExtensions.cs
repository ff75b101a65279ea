/*
 * Reports true when value and flag share at least one set bit.
 */
namespace Planet.Enums
{
	public static class AdsTypeExtensions
	{
		public static bool HasFlagFast(this AdsType value, AdsType flag)
		{
			return (value & flag) != 0;
		}
	}
}
