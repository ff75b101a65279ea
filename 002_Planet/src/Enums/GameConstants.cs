/*
 * Game-side constants, many of which repeat entries of Constants under the same names and with
 * equal values: network settings, field of view bounds, password limits, and chunk and camera
 * values. A change made in one class is not seen by code that reads the other. The two option
 * tables are built fresh on every read, with labels taken from LangResources at that moment.
 */
#region Imports

using Planet.Tools;
using UnityEngine;

#endregion

namespace Planet.Enums
{
	/// <summary>
	/// Constants used only in game
	/// </summary>
	public static class GameConstants
	{
		public const float EpsilonFloat = 0.001f;

		public const int GlobalShopId = 0;

		public const float LODCoeff = 0.5f;

		public const float MaxEntityRadius = 2f;

		public const float PlayerHeight = 1.8f;

		public const int MinChunkletRadius = 2;

		public const int MinChunkRentPeriod = 1;

		public const int ParentalControlConfirmationCodeLength = 4;

		public const float ResizeIndexForStandalone = 0.75f;

		public const int SingleplayerWorldHeight = 128;

		public const int TargetFrameRate = 60;

		public const float TemperatureStep = 0.00166667f;

		public const float DefaultMaxJumpHeight = 1.3f;

		public const string AkkaServerAddress = "game.server.example";

		public const int AkkaServerPort = 443;

		public const int ConnectTimeout = 10000;

		public const int ReceiveTimeout = 0;

		public const int SendTimeout = 5000;

		public const int MaxReconnectAttemptsCount = 3;

		public const int DefaultFieldOfView = 60;

		public const int MaxFieldOfView = 110;

		public const int MinFieldOfView = 30;

		public const string DefaultSkinName = "Red";

		public const string DefaultSkinPackKey = "Default";

		public const int MinPasswordLength = 4;

		public const int MaxPasswordLength = 10;

		public const int MaxEmailLength = 254;

		public const float ThirdPersonInteractionAngle = 160f;

		public const float ThirdPersonMaxHeadAngle = 60f;

		/// <summary>
		/// Keys are seconds and int.MaxValue means unlimited; unlike the Constants copy, the
		/// 30-second key here is a literal.
		/// </summary>
		public static IndexedDictionary<int, string> AutoHideRentedChunksOptionValues
		{
			get
			{
				return new IndexedDictionary<int, string>
				{
					{ 10, "10 " + LangResources.ChunkRent.Seconds },
					{ 15, "15 " + LangResources.ChunkRent.Seconds },
					{ 20, "20 " + LangResources.ChunkRent.Seconds },
					{ 25, "25 " + LangResources.ChunkRent.Seconds },
					{ 30, "30 " + LangResources.ChunkRent.Seconds },
					{ int.MaxValue, LangResources.ChunkRent.Unlimited }
				};
			}
		}

		/// <summary>
		/// Keys 1 to 3 are option indices, not the meter values in the labels.
		/// </summary>
		public static IndexedDictionary<int, string> ThirdCameraDistanceValues
		{
			get
			{
				return new IndexedDictionary<int, string>
				{
					{ 1, "2 " + LangResources.Options.Meters },
					{ 2, "5 " + LangResources.Options.Meters },
					{ 3, "10 " + LangResources.Options.Meters }
				};
			}
		}
	}
}
