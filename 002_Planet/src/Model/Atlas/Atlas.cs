using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Atlas
{
    /// <summary>
    /// Represents an atlas, implements <see cref="IAtlas"/>.
    /// </summary>
    public class Atlas : IAtlas
    {
        /// <summary>
        /// Contains a collection of all the materials for the atlas.
        /// </summary>
        private readonly Material[] _levelOfDetailMaterials;
       
        /// <summary>
        /// Contains the atlas grayscale material.
        /// </summary>
        private Material _grayscaleMaterial;
        
        /// <inheritdoc />
        public Material this[int index]
        {
            get
            {
                // Out-of-range indices are clamped, not rejected: with three materials, -1 gives 0
                // and 7 gives 2. An empty array still fails, since the top bound becomes -1.
                index = MathU.Clamp(index, 0, _levelOfDetailMaterials.Length - 1);
                return _levelOfDetailMaterials[index];
            }
        }

        /// <summary>
        /// Default public constructor.
        /// </summary>
        /// <param name="type">the used atlas type <see cref="AtlasType"/>.</param>
        /// <param name="levelOfDetailMaterials">the level of detail materials <see cref="Material"/>.</param>
        public Atlas(AtlasType type, params Material[] levelOfDetailMaterials)
        {
            Type = type;
            _levelOfDetailMaterials = levelOfDetailMaterials;
        }

        /// <inheritdoc />
        public Material GrayscaleMaterial => _grayscaleMaterial == null ? Material : _grayscaleMaterial;

        /// <inheritdoc />
        public Material Material => _levelOfDetailMaterials[0];

        /// <inheritdoc />
        public int MaterialCount => _levelOfDetailMaterials.Length;

        /// <inheritdoc />
        public Texture2D Texture
        {
            // The cast assumes the main texture is a Texture2D; another texture type fails the
            // cast.
            get => (Texture2D)_levelOfDetailMaterials[0].mainTexture;
            set
            {
                foreach (Material material in _levelOfDetailMaterials)
                {
                    // Null entries in the array are skipped so one missing level does not stop the
                    // rest from getting the texture.
                    if (material == null)
                    {
                        continue;
                    }

                    material.mainTexture = value;
                }

                // The grayscale copy keeps the texture it had when copied, so it has to be updated
                // here as well.
                if (_grayscaleMaterial != null)
                {
                    _grayscaleMaterial.mainTexture = value;
                }
            }
        }

        /// <inheritdoc />
        public AtlasType Type { get; private set; }

        /// <inheritdoc />
        public void CreateGrayscaleMaterial()
        {
            // The grayscale material copies the base material at this moment; it takes later
            // texture changes only through the Texture setter.
            _grayscaleMaterial = new Material(Material);
            _grayscaleMaterial.EnableKeyword("GRAYSCALE");
        }
    }
}
