/*
 * Color lookup tied to a map: grass and foliage colors per map position, default colors, and a
 * texture pack check. GetGrassColor also has an int overload that takes and returns an int rgb
 * value.
 */
using Planet.Model.Options;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map
{
	public interface IBiomeColorService
	{
		void CheckAndSetIsColoredSkinPack(TexturePack texturePack);
		Color32 GetDefaultFoliageColor();
		Color32 GetDefaultGrassColor();
		Color32 GetFoliageColor(IMap map, Vector3i worldPos);
		Color32 GetGrassColor(IMap map, Vector3i worldPos);
		int GetGrassColor(IMap map, Vector3i worldPos, int rgb);
	}
}
