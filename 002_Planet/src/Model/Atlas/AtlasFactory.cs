using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Atlas
{
    /// <summary>
    /// Represents a class that is responsible for atlas creation, implements <see cref="IAtlasFactory"/>.
    /// </summary>
    public class AtlasFactory : IAtlasFactory
    {
        /// <inheritdoc />
        public IAtlas CreateAtlas(AtlasType atlasType, params Material[] materials)
        {
            Atlas atlas = new Atlas(atlasType, materials);
            // Every atlas made by this factory gets its grayscale material at once, so
            // GrayscaleMaterial never falls back to the base.
            atlas.CreateGrayscaleMaterial();
            return atlas;
        }
    }
}
