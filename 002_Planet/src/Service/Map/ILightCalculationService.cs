/*
 * Per-chunk lighting: full and raw light computation, single-block light updates, sky visibility,
 * and day and night light map textures. Sky and block light values convert to a Color32, and the
 * service takes the map, a fancy graphics flag and a night toggle for the light matrix.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Tools.Map;
using UnityEngine;
using Color = UnityEngine.Color;
using LightType = Planet.Enums.LightType;

namespace Planet.Service.Map
{
	public interface ILightCalculationService
	{
		Texture2D DayLightMap { get; }
		Texture2D NightLightMap { get; }

		bool CanBlockSeeTheSky(Vector3i pos);

		/// <summary>
		/// The dirty status is nullable, and the caller supplies the HashSet of chunklet positions
		/// that the computation works with.
		/// </summary>
		void ComputeLightForChunk(IChunk chunk, DirtyStatus? dirty,
			HashSet<Vector3i> lightDirtyChunklets);

		void ComputeRawLightForChunk(IChunk chunk);
		Color32 GetLight(float skyLight, float blockLight);
		void SetFancyGraphics(bool fancyGraphics);
		void SetMap(IMap map);

		/// <summary>
		/// Takes separate int block coordinates plus the caller's chunklet set, matching
		/// ComputeLightForChunk.
		/// </summary>
		void UpdateLight(LightType lightType, int x, int y, int z,
			HashSet<Vector3i> lightDirtyChunklets);

		void UpdateLightMatrix(bool night);
	}
}
