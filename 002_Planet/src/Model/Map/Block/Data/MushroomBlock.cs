/*
 * Defines a plant that needs a solid block beneath it plus low light or certain ground.
 * CanBePlaced and OnNeighborBlockChange both rely on CanBlockStay. Placement also needs the target
 * cell to be empty or replaceable and outside the spawn chunk. It replaces PlantBlock's
 * dirt-or-grass check rather than calling it.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class MushroomBlock : PlantBlock
	{
		public MushroomBlock(byte id) : base(id, BlockMaterial.Plants)
		{
		
		}

		public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
		{
			// The target cell is the one next to the clicked face.
			Vector3i pos = hitPosition + (Vector3i) side;
			
			if (!CanBlockStay(pos))
			{
				return false;
			}

			Block block = Map.GetBlock(pos.X, pos.Y, pos.Z);

			bool isSpawnChunk = Map.GetChunk(Chunk.ToChunkPosition(pos)).IsSpawnChunk;
			
			bool canBeTouch = (block == null || block.IsReplaceable(pos));
			
			return canBeTouch && !isSpawnChunk;
		}
		
		public bool CanBlockStay(Vector3i position)
		{
			Vector3i downPosition = position + Vector3i.Down;

			BlockData blockData = Map.GetBlockData(position);
			BlockData downBlockData = Map.GetBlockData(downPosition);

			Block downBlock = Map.GetBlock(downBlockData.Id);

			
			// Uses the brighter of sky light and block light at the mushroom's own cell.
			int light = MathU.Max(blockData.SkyLight, blockData.BlockLight);
			
			bool downBlockIsSolid = downBlock != null && downBlock.IsSolid;
			
			bool downBlockIsMycelium = downBlockData.Id == 110;
			bool downBlockIsGrass = downBlockData.Id == 3 && downBlockData.Metadata == 2;

			// The block below must be solid. Then either the light is 12 or less, or the block
			// below is id 110 or id 3 with metadata 2. Example: light 15 over stone fails, while
			// light 15 over id 110 passes.
			return 
				downBlockIsSolid &&
				(light <= 12 || downBlockIsMycelium || downBlockIsGrass);
		}

		public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
		{
			Bounds bounds = default;

			// Id 40 gets a narrower and lower box than any other id.
			if (Id == 40)
			{
				Vector3 min = new Vector3(0.3f, 0.0f, 0.3f);
				Vector3 max = new Vector3(0.7f, 0.45f, 0.7f);
				
				bounds.SetMinMax(min + position, max + position);
			}
			else
			{
				Vector3 min = new Vector3(0.2f, 0.0f, 0.2f);
				Vector3 max = new Vector3(0.8f, 0.6f, 0.8f);
				
				bounds.SetMinMax(min + position, max + position);
			}

			return bounds;
		}

		public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
			Vector3i direction)
		{
			// The mushroom sits at position + direction and is re-checked whenever a neighbour
			// changes.
			Vector3i pos = position + direction;
			
			if (!CanBlockStay(pos))
			{
				BreakBlock(blockProcessService, pos, null, true);
			}
		}
	}
}
