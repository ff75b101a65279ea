/*
 * Menu button flags from 0x01 to 0x100. All is int.MinValue, the sign bit alone, so ANDing it with
 * any other member gives 0.
 */
using System;

namespace Planet.Enums.View
{
    [Flags]
    public enum GameMenuButtonType
    {
        Back = 0x01,
        Map = 0x02,
        PlayerList = 0x04,
        Options = 0x08,
        Quit = 0x10,
        Respawn = 0x20,
        RentChunk = 0x40,
        ChunkList = 0x80,
        Achievement = 0x0100,

        All = int.MinValue
    }
}
