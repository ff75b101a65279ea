using System;

namespace Planet.Enums.View
{
    /// <summary>
    /// Readiness flags used to activate UI after all data for it is received.
    /// </summary>
    [Flags]
    public enum ReadyFlags
    {
        /// <summary>
        /// The flags start at bit 1, so the value 1 is not used.
        /// </summary>
        None = 0x00,
        PositionInfo = 1 << 1,
        Chat = 1 << 2,
        Toolbox = 1 << 3,
        MediaShare = 1 << 4,
        TopButtons = 1 << 5
    }
}
