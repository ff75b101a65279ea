/*
 * Holds the world-generation settings (fixed biome, biome size, sea level, river size) and saves
 * them as a JSON string in an NBT tag at //Data/WorldSettings. Initialize or Load must run before
 * the properties are read, because until then the struct is all zero. Initialize also passes the
 * sea level to the weather settings, so the two stay in step.
 */
using System;
using LibNbt.Tags;
using Planet.Model.Environment;
using Planet.Tools.FileProcessing;
using UnityEngine;

namespace Planet.Service.Singleplayer.ChunkContent
{
	[Serializable]
	public class ChunkProviderSettings : IChunkProviderSettings
	{
		private readonly IWeatherSettings _weatherSettings;
		/// <summary>
		/// A serializable struct, so JsonUtility can write and read its public fields.
		/// </summary>
		private Settings _settings;

		public ChunkProviderSettings(IWeatherSettings weatherSettings)
		{
			_weatherSettings = weatherSettings;
		}

		public int BiomeSize => _settings.BiomeSize;

		public int FixedBiome => _settings.FixedBiome;

		public int RiverSize => _settings.RiverSize;

		public int SeaLevel => _settings.SeaLevel;

		public void Initialize(int fixedBiome = -1, int biomeSize = 4, int seaLevel = 63, int riverSize = 4)
		{
			_settings = new Settings(fixedBiome, biomeSize, seaLevel, riverSize);
			_weatherSettings.Initialize(seaLevel);
		}

		public void Load(NbtCompound compound)
		{
			// If no stored settings are found, the defaults -1, 4, 63 and 4 apply. Both branches
			// pass a river size of 4.
			if (compound.Contains<NbtString>("//Data/WorldSettings"))
			{
				var settings = JsonUtility.FromJson<Settings>(compound.Get<NbtString>("WorldSettings").Value);
				Initialize(settings.FixedBiome, settings.BiomeSize, settings.SeaLevel, 4);
			}
			else
			{
				Initialize(-1, 4, 63, 4);
			}
		}

		public void Save(NbtFile file)
		{
			var data = JsonUtility.ToJson(_settings);

			// An existing tag has its value overwritten in place; otherwise a new WorldSettings
			// string is added under the //Data compound.
			if (file.Contains<NbtString>("//Data/WorldSettings"))
			{
				file.Query<NbtString>("//Data/WorldSettings").Value = data;
			}
			else
			{
				file
					.Query<NbtCompound>("//Data")
					.Tags
					.Add(new NbtString("WorldSettings", data));
			}
		}

		[Serializable]
		private struct Settings
		{
			public int FixedBiome;
			public int BiomeSize;
			public int SeaLevel;
			public int RiverSize;

			public Settings(int fixedBiome = -1, int biomeSize = 4, int seaLevel = 63, int riverSize = 4)
			{
				FixedBiome = fixedBiome;
				BiomeSize = biomeSize;
				SeaLevel = seaLevel;
				RiverSize = riverSize;
			}
		}
	}
}
