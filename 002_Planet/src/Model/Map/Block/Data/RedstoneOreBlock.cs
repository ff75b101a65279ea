/*
 * Models redstone ore in a plain and a glowing form, chosen by the constructor flag. Activating
 * the plain form replaces it in place with the glowing ore id and keeps its data. Only the glowing
 * form gives particles, and only the plain form reports true on player collision.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Model.Particles;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class RedstoneOreBlock : Block
    {
        private readonly bool _glowing;

        public RedstoneOreBlock(byte id, bool glowing) : base(id, BlockMaterial.Stone)
        {
            _glowing = glowing;
        }

        public override bool IsInteractive => true;

        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            if (_glowing)
            {
                // Particles sit at the block's integer corner; the plain form returns null
                // instead.
                return new ParticleProperty(new Vector3(pos.X, pos.Y, pos.Z), 0, ParticleType.LitRedstoneOre);
            }

            return null;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // The box is centred on the cell and scaled 1.005, so its outline sits slightly
            // outside the block faces.
            return new Bounds((Vector3)position + Vector3.one / 2, Vector3.one * 1.005f);
        }

        public override Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position,
            BlockData blockData)
        {
            if (_glowing)
            {
                return null;
            }

            // The existing data is carried over to the glowing block, and the changed position is
            // returned. The glowing form returns null at its early exit.
            blocksProcessService.PutBlockData((byte)SpawnBlocks.GlowingRedstoneOre, blockData.Data, position);
            return position;
        }

        public override bool OnPlayerCollidedWithBlock(IBlocksProcessService blockProcessService, Vector3i position,
            BlockData blockData)
        {
            return !_glowing;
        }
    }
}
