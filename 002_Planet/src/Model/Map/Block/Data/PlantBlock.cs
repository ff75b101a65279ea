/*
 * Defines a base for ground plants. Placement needs dirt or grass material under the target cell,
 * and the plant breaks when the block beneath it becomes empty.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;

namespace Planet.Model.Map.Block.Data
{
	public class PlantBlock : CrossBlock
	{
		public PlantBlock(byte id, BlockMaterial material) : base(id, material)
		{
			
		}

		public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
		{
			// The target is the cell beside the clicked face, and the check looks one cell below
			// it.
			Vector3i downPosition = hitPosition + (Vector3i) side + Vector3i.Down;
			Block block = Map.GetBlock(downPosition.X, downPosition.Y, downPosition.Z);
			
			return 
				block != null && 
				(block.Material == BlockMaterial.Dirt || block.Material == BlockMaterial.Grass) &&
				base.CanBePlaced(side, hitPosition);
		}

		public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position, Vector3i direction)
		{
			// Only changes from below count. Here position is the block under the plant, and if
			// position is empty, the plant at position + Up breaks.
			if (direction != Vector3i.Up)
			{
				return;
			}
			
			Block block = Map.GetBlock(position.X, position.Y, position.Z);
			
			if (block != null)
			{
				return;
			}

			BreakBlock(blockProcessService, position + Vector3i.Up);
		}
	}
}
