/*
 * Checks whether any bit of flag is set in a FriendshipFilter value; a zero flag gives false.
 */
namespace Planet.Enums
{
	public static class FriendshipFilterExtensions
	{
		public static bool HasFlagFast(this FriendshipFilter value, FriendshipFilter flag)
		{
			return (value & flag) != 0;
		}
	}
}
