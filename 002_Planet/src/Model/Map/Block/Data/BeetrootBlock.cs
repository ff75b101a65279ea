/*
 * Defines a four-stage crop. Metadata 0 to 3 picks both a height from _height and the texture
 * beetroot_0 to beetroot_3, and these arrays reach the CropsBlock base through the Height and
 * Textures overrides.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Tools;
    using UnityEngine;

    /// <summary>
    /// Beetroot block.
    /// </summary>
    public class BeetrootBlock : CropsBlock
    {
        #region Instance Fields & Properties

        protected override float[] Height => _height;

        protected override Rect[] Textures => _textures;

        private readonly float[] _height = {0.22f, 0.38f, 0.55f, 0.78f};
        private readonly Rect[] _textures = new Rect[4];

        #endregion

        #region Constructors

        public BeetrootBlock(byte id) : base(id)
        {
        }

        #endregion

        #region Instance Methods

        public override bool IsValidMetadata(short metadata)
        {
            // Accepts any value up to 3.
            return metadata <= 3;
        }

        /// <inheritdoc />
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (var i = 0; i < _textures.Length; i++)
            {
                // Both arrays have four entries, so the texture names run from beetroot_0 to
                // beetroot_3.
                _textures[i] = atlasResources.GetBlockTextureRect("beetroot_" + i);
            }
        }

        protected override int GetStateIndex(byte metaData)
        {
            // Clamping keeps any metadata inside the four array entries; for example, 7 maps to
            // stage 3.
            return MathU.Clamp(metaData, 0, 3);
        }

        #endregion
    }
}
