/*
 * Treats GlobalGameType as a bit set of supported modes and builds the Has* answers from
 * HasFlagFast and from each other. OwnedRooms counts as both multiplayer creative and multiplayer
 * survival. Two conversions handle a single mode: one throws on unlisted values, the other logs
 * and falls back to CREATIVE.
 */
using System;

using Planet.Tools;

namespace Planet.Enums
{
	public static class GlobalGameTypeExtensions
	{
		#region Methods

		/// <summary>
		/// A multi-bit flag matches on any overlap, and a zero flag never matches.
		/// </summary>
		public static bool HasFlagFast(this GlobalGameType value, GlobalGameType flag)
		{
			return (value & flag) != 0;
		}

		/// <summary>
		/// Matches by lowercased member name, e.g. "singleplayercreative" contains "singleplayer".
		/// </summary>
		public static bool IsSinglePlayer(this GlobalGameType gameType)
		{
			return gameType.ToString().ToLower().Contains("singleplayer");
		}

		/// <summary>
		/// Expects one mode, not a combination. Multiplayer creative modes also carry a map:
		/// Rentable gives Original, Renewable gives Islands and Earth gives Earth. Other listed
		/// modes get no map, and anything else throws.
		/// </summary>
		public static Couple<GameType, MapType?> ToGameTypeMapType(this GlobalGameType value)
		{
			switch (value)
			{
				case GlobalGameType.CreativeRentable:
				{
					return new Couple<GameType, MapType?>(GameType.Creative, MapType.Original);
				}

				case GlobalGameType.CreativeRenewable:
				{
					return new Couple<GameType, MapType?>(GameType.Creative, MapType.Islands);
				}

				case GlobalGameType.Survival:
				{
					return new Couple<GameType, MapType?>(GameType.Survival, null);
				}

				case GlobalGameType.SingleplayerCreative:
				{
					return new Couple<GameType, MapType?>(GameType.SingleplayerCreative, null);
				}

				case GlobalGameType.SingleplayerSurvival:
				{
					return new Couple<GameType, MapType?>(GameType.SingleplayerSurvival, null);
				}

				case GlobalGameType.OwnedRooms:
				{
					return new Couple<GameType, MapType?>(GameType.OwnedRooms, null);
				}

				case GlobalGameType.CreativeEarth:
				{
					return new Couple<GameType, MapType?>(GameType.Creative, MapType.Earth);
				}

				default:
				{
					throw new ArgumentOutOfRangeException("value", value, null);
				}
			}
		}

		/// <summary>
		/// Only Survival, CreativeRentable and CreativeRenewable map directly; every other value,
		/// CreativeEarth included, is logged and sent as CREATIVE.
		/// </summary>
		public static protocol.pGameMode ToProtoGameMode(this GlobalGameType gameType)
		{
			switch (gameType)
			{
				case GlobalGameType.Survival:
				{
					return protocol.pGameMode.SURVIVAL;
				}

				case GlobalGameType.CreativeRentable:
				case GlobalGameType.CreativeRenewable:
				{
					return protocol.pGameMode.CREATIVE;
				}

				default:
				{
					SLogger.LogException(new ArgumentOutOfRangeException("gameType", gameType, null), false);
					return protocol.pGameMode.CREATIVE;
				}
			}
		}

		public static bool HasOwnedRooms(this GlobalGameType supportedModes)
		{
			return supportedModes.HasFlagFast(GlobalGameType.OwnedRooms);
		}

		/// <summary>
		/// True if any of the OwnedRooms, Survival, CreativeRentable, CreativeRenewable or
		/// CreativeEarth bits is set.
		/// </summary>
		public static bool HasMultiplayer(this GlobalGameType supportedModes)
		{
			return supportedModes.HasMultiplayerSurvival() || supportedModes.HasMultiplayerCreative();
		}

		public static bool HasGlobalMultiplayerCreative(this GlobalGameType supportedModes)
		{
			return (supportedModes & (GlobalGameType.CreativeRentable | GlobalGameType.CreativeRenewable | GlobalGameType.CreativeEarth)) != 0;
		}

		public static bool HasMultiplayerCreative(this GlobalGameType supportedModes)
		{
			return supportedModes.HasGlobalMultiplayerCreative() || supportedModes.HasOwnedRooms();
		}

		public static bool HasSingleplayerCreative(this GlobalGameType supportedModes)
		{
			return supportedModes.HasFlagFast(GlobalGameType.SingleplayerCreative);
		}

		public static bool HasCreative(this GlobalGameType supportedModes)
		{
			return supportedModes.HasSingleplayerCreative() || supportedModes.HasMultiplayerCreative();
		}

		public static bool HasMultiplayerSurvival(this GlobalGameType supportedModes)
		{
			return supportedModes.HasOwnedRooms() || supportedModes.HasFlagFast(GlobalGameType.Survival);
		}

		public static bool HasSurvival(this GlobalGameType supportedModes)
		{
			return supportedModes.HasSingleplayerSurvival() || supportedModes.HasMultiplayerSurvival();
		}

		public static bool HasSingleplayerSurvival(this GlobalGameType supportedModes)
		{
			return supportedModes.HasFlagFast(GlobalGameType.SingleplayerSurvival);
		}

		#endregion
	}
}
