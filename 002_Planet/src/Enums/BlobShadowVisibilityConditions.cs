using System;

namespace Planet.Enums
{
    /// <summary>
    /// Bit 0 is not used; flags start at 2.
    /// </summary>
    [Flags]
    public enum BlobShadowVisibilityConditions
    {
        None = 0,
        InLookDistance = 1 << 1, // if the shadow is visible at the current draw distance setting
        EnableInOptions = 1 << 2, // if the option is checked in options menu
        NotInvisibilityEffect = 1 << 3, // if the player or mob does not have the invisibility effect

        /// <summary>
        /// All is 14 (2 + 4 + 8); the shadow is shown only when every condition holds.
        /// </summary>
        All = InLookDistance | EnableInOptions | NotInvisibilityEffect,
    }
}
