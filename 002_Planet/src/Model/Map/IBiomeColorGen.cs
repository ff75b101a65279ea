/*
 * Computes grass and foliage colors from a world position and a biome id.
 */
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map
{
	public interface IBiomeColorGen
	{
		Color32 GetFoliageColor(Vector3i worldPos, byte biomeId);
		Color32 GetGrassColor(Vector3i worldPos, byte biomeId);
	}
}
