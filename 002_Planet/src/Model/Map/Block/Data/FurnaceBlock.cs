/*
 * A directional stone container block that can be opened. The active flag is fixed at
 * construction; it selects the front texture and enables particles. GetFace first rotates the
 * requested face by the block's direction with TransformFace, then returns the top, front or side
 * texture. Placement is refused on the Bottom side and when the clicked block is itself a furnace.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Model.Particles;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class FurnaceBlock : DirectionalBlock
    {
        public override bool CanBeOpen
        {
            get { return true; }
        }
        
        public FurnaceBlock(byte id, bool isActive) : base(id, BlockMaterial.Stone)
        {
            _isActive = isActive;
            BlockContainer = true;
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // Clicking on an existing furnace blocks placement.
            var canBePlaced = !(Map.GetBlock(hitPosition.X, hitPosition.Y, hitPosition.Z) is FurnaceBlock);
            return base.CanBePlaced(side, hitPosition) && side != CardinalDirections.Bottom &&
                   canBePlaced;
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // The face is rotated by the placement direction so that the front texture follows the
            // way the block faces.
            face = TransformFace(face, dir);
            switch (face)
            {
                case CubeFace.Top:
                    return _furnaceTop;
                case CubeFace.Front:
                    return _furnaceFront;
                default:
                    return _furnaceSide;
            }
        }

        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            // Only the active variant emits particles.
            if (!_isActive) return null;

            var position = new Vector3();
            var angle = 0;
            var metaData = Map.GetBlockData(pos.X, pos.Y, pos.Z).Metadata;

            var x = pos.X;
            var y = pos.Y - 0.16f;
            var z = pos.Z;
            // Metadata 4 and 5 offset the particle 0.55 along x and turn it 90 degrees. Metadata 2
            // and 3 offset it along z with no turn. Any other value leaves the position at the
            // default zero vector. The y value is the block height minus 0.16.
            switch (metaData)
            {
                case 4:
                    position.Set(x - 0.55f, y, z);
                    angle = 90;
                    break;
                case 5:
                    position.Set(x + 0.55f, y, z);
                    angle = 90;
                    break;
                case 2:
                    position.Set(x, y, z + 0.55f);
                    break;
                case 3:
                    position.Set(x, y, z - 0.55f);
                    break;
            }

            return new ParticleProperty(position, angle, ParticleType.Furnace);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _furnaceSide = atlasResources.GetBlockTextureRect("furnace_side");
            // The front texture is the one that differs between the active and inactive variants.
            _furnaceFront = atlasResources.GetBlockTextureRect(_isActive ? "furnace_front_active" : "furnace_front");
            _furnaceTop = atlasResources.GetBlockTextureRect("furnace_top");
        }

        private readonly bool _isActive;
        private Rect _furnaceFront;
        private Rect _furnaceSide;
        private Rect _furnaceTop;
    }
}
