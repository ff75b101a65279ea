/*
 * Options flags on a ulong, one bit per item, so a set of items fits in one value. The bits do not
 * follow declaration order: ViewDistance (0x1000000) and the members after it fill in between
 * earlier values. Values above 0x80000000, such as FancyGraphics, need the 64-bit base. All is
 * UInt64.MaxValue, which sets every bit, including bits no member names.
 */
using System;

namespace Planet.Enums.View
{
    [Flags]
    public enum OptionsItemType : ulong
    {
        None = 0x0L,
        Nickname = 0x1L,
        Skin = 0x2L,
        EnableSound = 0x4L,
        DisableNight = 0x8L,
        EnableClouds = 0x10L,
        EnableFPS = 0x20L,
        InvertYAxis = 0x40L,

        SplitControls = 0x100L,
        HorizontalMovementMode = 0x200L,
        HideMovePad = 0x400L,
        EnableTutorial = 0x800L,
        DefaultTexture = 0x1000L,
        MedievalTexture = 0x2000L,
        ModernTexture = 0x4000L,
        TechnologyTexture = 0x8000L,
        TronTexture = 0x10000L,
        EnableNotifications = 0x20000L,
        EnableAutoHighlightMyChunks = 0x80000L,

        ParentalControl = 0x100000L,
        ParentalControlEmail = 0x200000L,
        ParentalControlPassword = 0x400000L,
        EnableChat = 0x800000L,

        EnableThirdPersonCamera = 0x20000000L,
        AverageFPSInterval = 0x80000000L,
        FancyGraphics = 0x100000000L,
        EnableShadowProjector = 0x800000000L,

        UserAuthEmail = 0x1000000000L,
        UserAuthPassword = 0x2000000000L,

        ViewDistance = 0x1000000L,
        FieldOfView = 0x4000000L,
        HighlightRentedChunks = 0x8000000L,
        ThirdPersonCameraDistance = 0x10000000L,
        RestoreDefaults = 0x40000000L,
        All = UInt64.MaxValue
    }
}
