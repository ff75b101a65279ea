/*
 * Filter flags. ViewFilters ORs Default, Friends, Pending and OnlineOrAway into 29 and leaves out
 * both search bits.
 */
using System;

namespace Planet.Enums
{
    [Flags]
    public enum FriendshipFilter
    {
        None = 0,
        Default = 1,
        Search = 2,
        Friends = 4,
        Pending = 8,
        OnlineOrAway = 16,
        LocalSearch = 32,
        ViewFilters = Default | Friends | Pending | OnlineOrAway
    }
}
