/*
 * True when value and flag share any bit; a zero flag never matches.
 */
namespace Planet.Enums
{
	public static class FriendPermissionsExtensions
	{
		public static bool HasFlagFast(this FriendPermissions value, FriendPermissions flag)
         {
             return (value & flag) != 0;
         }
	}
}
