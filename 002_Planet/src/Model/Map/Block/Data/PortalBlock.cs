/*
 * Defines a translucent portal block with four sub-blocks, one per compass name. It has no
 * collision boxes and an empty selection box, so it blocks no movement and gives no outline. Its
 * mesh and vertices come from the portal builder that the factory supplies.
 */
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class PortalBlock : Block
    {
        private static readonly string[] Portals = "NORTH WEST SOUTH EAST".Split(' ');

        public PortalBlock(byte id) : base(id, BlockMaterial.Portal)
        {
            IsTranslucent = true;
        }

        public override int SubBlocksCount => Portals.Length;

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new Bounds[0];
        }

        public override string GetName(byte metadata = 0)
        {
            // Metadata past the last name, for example 7, falls back to the first name, NORTH.
            return Portals.Length > metadata ? Portals[metadata] : Portals[0];
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            return new Bounds();
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreatePortalBuilder();
            Vertices = BlockBuilder.Vertices;
        }
    }
}
