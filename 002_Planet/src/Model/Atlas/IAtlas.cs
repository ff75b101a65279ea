/*
 * Atlas contract: an indexer of materials, a material count, a grayscale material and a settable
 * texture.
 */
using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Atlas
{
    public interface IAtlas
    {
        Material this[int index] { get; }
        Material GrayscaleMaterial { get; }
        Material Material { get; }
        int MaterialCount { get; }
        Texture2D Texture { get; set; }
        AtlasType Type { get; }
    }
}
