/*
 * Describes a potato crop with four growth stages, metadata 0 to 3. The crops base class reads
 * each stage's height and texture through the overridden Height and Textures properties.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class PotatoBlock : CropsBlock
    {
        private readonly float[] _height = {22f/100f, 38f/100f, 55f/100f, 95f/100f};
        private readonly Rect[] _textures = new Rect[4];
        
        public PotatoBlock(byte id) : base(id)
        {

        }
        
        public override bool IsValidMetadata(short metadata)
        {
            return metadata <= 3;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (int i = 0; i < _textures.Length; i++)
            {
                // Stage i loads atlas entry potatoes_i, so stage 2 uses potatoes_2. Textures
                // returns _textures, so these writes fill that array.
                Textures[i] = atlasResources.GetBlockTextureRect($"potatoes_{i}");
            }
        }

        protected override float[] Height => _height;

        protected override Rect[] Textures => _textures;
    }
}
