/*
 * A plant block of Plants material with a slim selection box. When a change arrives from the up
 * direction and no block is found at the given position, it breaks the block one cell above that
 * position.
 */
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class FlowerBlock : PlantBlock
    {
        public FlowerBlock(byte id) : base(id, BlockMaterial.Plants)
        {
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // Unity's Bounds takes a centre and a size. Here x and z span 0.35 to 0.65 and y spans
            // 0.225 to 0.675.
            return new Bounds(position + new Vector3(0.5f, 0.45f, 0.5f), new Vector3(0.3f, 0.45f, 0.3f));
        }

        public override void OnNeighborBlockChange(
            IBlocksProcessService blockProcessService,
            Vector3i position,
            Vector3i direction
        )
        {
            if (direction != Vector3i.Up) return;
            if (Map.GetBlock(position.X, position.Y, position.Z) == null)
                BreakBlock(blockProcessService, position + Vector3i.Up);
        }
    }
}
