/*
 * Maps Normal and Peaceful to their localized display strings; any other difficulty value throws
 * ArgumentOutOfRangeException.
 */
using System;
using Planet.Enums;

namespace Planet.Service.Singleplayer.Difficulty
{
	public static class DifficultyTypeExtensions
	{
		public static string ToLocalizedString(this DifficultyType status)
		{
			switch (status)
			{
				case DifficultyType.Normal:
					return LangResources.SinglePlayer.Normal;
				case DifficultyType.Peaceful:
					return LangResources.SinglePlayer.Peaceful;
				default:
					throw new ArgumentOutOfRangeException(nameof(status), status, null);
			}
		}
	}
}
