/*
 * Permission flags: None is 0, and All ORs both bits to 3.
 */
using System;

namespace Planet.Enums
{
    [Flags]
    public enum FriendPermissions
    {
        None = 0,
        AllowChunkEdit = 1 << 0,
        AllowTeleport = 1 << 1,
        All = AllowChunkEdit | AllowTeleport
    }
}
