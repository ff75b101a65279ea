/*
 * Turns a friendship status into its LangResources label, read at call time; any status other than
 * Approved, Pending or None throws ArgumentOutOfRangeException.
 */
#region Imports

using System;

#endregion

namespace Planet.Enums
{
	public static class FriendshipStatusExtensions
	{
		#region Methods

		public static string ToLocalizedString(this FriendshipStatus status)
		{
			switch (status)
			{
				case FriendshipStatus.Approved:
				{
					return LangResources.Friendship.Approved;
				}

				case FriendshipStatus.Pending:
				{
					return LangResources.Friendship.Pending;
				}

				case FriendshipStatus.None:
				{
					return LangResources.Friendship.None;
				}

				default:
				{
					throw new ArgumentOutOfRangeException("status", status, null);
				}
			}
		}

		#endregion
	}
}
