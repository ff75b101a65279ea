using System;

namespace Planet.Enums
{
    /// <summary>
    /// States combine: Account can be set together with Offline or Connected.
    /// </summary>
    [Flags]
    public enum ApplicationState
    {
        Offline = 1, // don't have a connection
        Connected = 2, // connected to a server
        Account = 4, // logged in to an account (in the offline and connected cases)
        MainMenu = 8, // in the game's lobby
        OnMap = 16, // on the multiplayer map
        Singleplayer = 32, // in singleplayer
        /// <summary>
        /// All is 63, every bit from 1 to 32; a new state needs a new power of two and All has to
        /// grow with it.
        /// </summary>
        All = 63,
        // ^^^ All should be the last
    }
}
