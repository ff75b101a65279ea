/*
 * CubeFace gives a face index from 0 to 5, and CubeFaceMask holds 1 << index. CubeFaceXorMask is
 * the complement of each mask's low byte, so ANDing clears one face: 0x3F & 0xEF gives 0x2F.
 */
using System;

namespace Planet.Enums
{
    public enum CubeFace
    {
        Front = 0,
        Back = 1,
        Right = 2,
        Left = 3,
        Top = 4,
        Bottom = 5
    }

    [Flags]
    public enum CubeFaceMask : byte
    {
        Front = 0x01,
        Back = 0x02,
        Right = 0x04,
        Left = 0x08,
        Top = 0x10,
        Bottom = 0x20
    }

    [Flags]
    public enum CubeFaceXorMask
    {
        Front = 0xfe,
        Back = 0xfd,
        Right = 0xfb,
        Left = 0xf7,
        Top = 0xef,
        Bottom = 0xdf
    }
}
