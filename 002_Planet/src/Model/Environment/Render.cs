/*
 * Exposes Unity's scene-wide RenderSettings fog and skybox values as instance properties, so every
 * read and write goes straight to the global settings; setting the fog start distance also caches
 * its square.
 */
using UnityEngine;

namespace Planet.Model.Environment
{
	public class Render : IRender
	{
		public bool Fog
		{
			get => RenderSettings.fog;
			set => RenderSettings.fog = value;
		}

		public Color32 FogColor
		{
			get => RenderSettings.fogColor;
			set => RenderSettings.fogColor = value;
		}

		public float FogEndDistance
		{
			get => RenderSettings.fogEndDistance;
			set => RenderSettings.fogEndDistance = value;
		}

		public float FogStartDistance
		{
			get => RenderSettings.fogStartDistance;
			set
			{
				RenderSettings.fogStartDistance = value;
				FogStartSquareDistance = value * value;
			}
		}

		/// <summary>
		/// Only set by FogStartDistance's setter, so it stays 0 until that runs (setting 10 stores
		/// 100); changing RenderSettings.fogStartDistance directly leaves it stale.
		/// </summary>
		public float FogStartSquareDistance { get; private set; }

		public Material SkyboxMaterial
		{
			get => RenderSettings.skybox;
			set => RenderSettings.skybox = value;
		}
	}
}
