/*
 * Help link flags, one bit each from 1 to 1 << 10 (1024), with None as 0, so any combination fits
 * in eleven bits.
 */
using System;

namespace Planet.Enums.View
{
    [Flags]
    public enum HelpType
    {
        None = 0,
        Wiki = 1,
        Forum = 1 << 1,
        Videos = 1 << 2,
        WebSite = 1 << 3,
        Updates = 1 << 4,
        Facebook = 1 << 5,
        Twitter = 1 << 6,
        Support = 1 << 7,
        ReportProblem = 1 << 8,
        RateUs = 1 << 9,
        More = 1 << 10
    }
}
