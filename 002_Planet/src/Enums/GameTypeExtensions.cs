/*
 * Classifies and labels GameType values. IsSinglePlayer and IsSurvival test the lowercased member
 * name for a substring, so SingleplayerSurvival counts for both, and renaming members changes the
 * results. Tutorial is added to single-player explicitly. ToLocalizedString reads the label from
 * LangResources; for an unlisted value it logs the exception and returns an empty string.
 */
#region Imports

using System;

using Planet.Tools;

#endregion

namespace Planet.Enums
{
	public static class GameTypeExtensions
	{
		#region Methods

		public static bool IsSinglePlayer(this GameType gameType)
		{
			return gameType.ToString().ToLower().Contains("singleplayer") || gameType == GameType.Tutorial;
		}

		public static bool IsSurvival(this GameType gameType)
		{
			return gameType.ToString().ToLower().Contains("survival");
		}

		public static string ToLocalizedString(this GameType gameType)
		{
			switch (gameType)
			{
				case GameType.Survival:
				{
					return LangResources.Common.SurvivalMode;
				}

				case GameType.Creative:
				{
					return LangResources.Common.CreativeMode;
				}

				case GameType.SingleplayerSurvival:
				{
					return LangResources.Common.SingleplayerSurvivalMode;
				}

				case GameType.SingleplayerCreative:
				{
					return LangResources.Common.SingleplayerCreativeMode;
				}

				case GameType.Tutorial:
				{
					return LangResources.Tutorial.TutorialTitle;
				}

				case GameType.OwnedRooms:
				{
					return LangResources.OwnedRooms.Name;
				}

				default:
				{
					SLogger.LogException(new ArgumentOutOfRangeException("gameType", gameType, null), false);
					return string.Empty;
				}
			}
		}

		#endregion
	}
}
