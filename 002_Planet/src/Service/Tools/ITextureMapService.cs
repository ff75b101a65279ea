/*
 * Declares per-type texture maps: colors are added and whole textures fetched. Pixels are read
 * either by integer pixel position or by float UV coordinates.
 */
using Planet.Enums;
using UnityEngine;

namespace Planet.Service.Tools
{
    public interface ITextureMapService
    {
        void AddColorToTextureMap(TextureMapType map, Color color);

        Color32 GetPixel(TextureMapType map, Vector2Int pos);

        Color32 GetPixel(TextureMapType map, Vector2 uv);

        Texture2D GetTextureMap(TextureMapType map);

        void LoadBilinear(TextureMapType map, Vector2Int size);
    }
}
