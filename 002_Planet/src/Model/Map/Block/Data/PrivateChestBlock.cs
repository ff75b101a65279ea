/*
 * Reuses the chest behavior with its own side, top and front atlas textures. Its particles are of
 * the private-chest type, placed at the block's integer position.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Model.Particles;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class PrivateChestBlock : ChestBlock
    {

        public PrivateChestBlock(byte id) : base(id)
        {
        }

        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            return new ParticleProperty((Vector3)pos, 0, ParticleType.PrivateChest);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            TextureSide = atlasResources.GetBlockTextureRect("private_chest_side");
            TextureTop = atlasResources.GetBlockTextureRect("private_chest_top");
            TextureFront = atlasResources.GetBlockTextureRect("private_chest_front");
        }
    }
}
