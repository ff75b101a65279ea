/*
 * Maps the edit-access setting to the protocol map privilege: Private to OWNER, Friends to
 * FRIENDS, All to ALL. Any other value is logged as an exception and falls back to OWNER.
 */
#region Imports

using System;

using Planet.Tools;

#endregion

namespace Planet.Enums
{
	public static class EditAccessExtensions
	{
		public static protocol.pMapPrivilege ToMapPrivilege(this EditAccess value)
		{
			switch (value)
			{
				case EditAccess.Private:
				{
					return protocol.pMapPrivilege.OWNER;
				}

				case EditAccess.Friends:
				{
					return protocol.pMapPrivilege.FRIENDS;
				}

				case EditAccess.All:
				{
					return protocol.pMapPrivilege.ALL;
				}

				default:
				{
					SLogger.LogException(new ArgumentOutOfRangeException("value", value, null), true);
					return protocol.pMapPrivilege.OWNER;
				}
			}
		}
	}
}
