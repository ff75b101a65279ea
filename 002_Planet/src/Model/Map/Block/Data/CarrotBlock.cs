/*
 * Defines carrot crops with four growth stages, giving CropsBlock a height per stage and textures
 * named "carrots_0" to "carrots_3".
 */
using Planet.Model.Atlas;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class CarrotBlock : CropsBlock
    {
        /// <summary>
        /// One height per stage, rising from 0.22 to 0.78. It has four entries, like _textures.
        /// </summary>
        private readonly float[] _height = new float[]
                                           {
                                               0.22f,
                                               0.38f,
                                               0.55f,
                                               0.78f
                                           };

        private readonly Rect[] _textures = new Rect[4];

        public CarrotBlock(byte id) : base(id)
        {
        }

        protected override float[] Height
        {
            get { return _height; }
        }

        protected override Rect[] Textures
        {
            get { return _textures; }
        }

        /// <summary>
        /// Metadata up to 3 is valid, one value for each of the four stages; 4 and above are
        /// rejected.
        /// </summary>
        public override bool IsValidMetadata(short metadata)
        {
            return metadata <= 3;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (int i = 0; i < _textures.Length; i++)
            {
                _textures[i] = atlasResources.GetBlockTextureRect("carrots_" + i);
            }
        }
    }
}
