/*
 * Task category flags, one bit each from 0x1 to 0x400. All sets all sixteen bits, NotCritical
 * clears 0x40 from All, and NotRemovableOnDisconnect is 0x64.
 */
using System;

namespace Planet.Enums.Thread
{
    [Flags]
    public enum TaskType : ushort
    {
        Default = 0x1,
        ChunkData = 0x2,
        Connection = 0x4,
        BuildChunklet = 0x8,
        RebuildMap = 0x10,
        Dispose = 0x20,
        Critical = 0x40,
        EnemyActivity = 0x80,
        AutoSave = 0x100,
        Ping = 0x200,
        EndFrame = 0x400,
        All = 0xFFFF,
        NotCritical = All & ~Critical,
        NotRemovableOnDisconnect = Connection | Dispose | Critical
    }
}
