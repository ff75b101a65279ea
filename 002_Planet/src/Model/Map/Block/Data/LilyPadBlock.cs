/*
 * Defines a thin pad that sits on water and turns to one of four directions, picked
 * pseudo-randomly from its position. CanBePlaced and OnNeighborBlockChange both check the water
 * below. GetDirection hashes the position into a direction, and GetOffset turns that direction
 * into a corner shift. Collision reuses the selection box.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class LilyPadBlock : AsymmetricBlock
	{
		private readonly IBiomeColorService _biomeColorService;
		/// <summary>
		/// Full width and 0.016 high. Used for the icon Y scale and for the builder vertices.
		/// </summary>
		private readonly Vector3 _size = new Vector3(1.0f, 0.016f, 1.0f);
		
		public LilyPadBlock(byte id, BlockMaterial material, IBiomeColorService biomeColorService) : base(id, material)
		{
			_biomeColorService = biomeColorService;
			IconLocalYScale = _size.y;
			IsCube = false;
		}

		/// <summary>
		/// The hit block must be water material with metadata 0, the block above it must be empty,
		/// and the base class rule must also pass.
		/// </summary>
		public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
		{
			Vector3i upPosition = hitPosition + Vector3i.Up;
			
			return 
				Map.GetBlockMaterial(hitPosition.X, hitPosition.Y,hitPosition.Z) == BlockMaterial.Water &&
				Map.GetBlockData(hitPosition).Metadata == 0 &&
				Map.GetBlockData(upPosition).IsEmpty &&
				base.CanBePlaced(side, hitPosition);
		}

		public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
		{
			// Collision equals the selection box: 0.0625–0.9375 across and 0.09375 high.
			return new[] {GetSelectedBoundingBox(position, metadata)};
		}
		
		public override Color GetColor(byte metadata)
		{
			// Always returns the biome service's default grass colour and ignores metadata.
			return (Color) _biomeColorService.GetDefaultGrassColor();
		}

		public override CardinalDirections GetDirection(int direction, Vector3i position)
		{
			// Ignores the direction argument and hashes the position instead, so the same cell
			// always gets the same result. Bits 16–17 of the mixed value pick one of four enum
			// values.
			int num = position.X * 3129871 ^ position.Z * 116129781 ^ position.Y;
			num = (num * num) * 42317861 + num * 11;
			return (CardinalDirections) (3 & num >> 16);
		}

		public override Vector3 GetOffset(byte metaData, Vector3i position)
		{
			// Each direction gets a shift along zero, one or both unit axes. South moves by (1, 0,
			// 1), East by (0, 0, 1) and West by (1, 0, 0).
			switch (GetDirection(metaData, position))
			{
				case CardinalDirections.North:
					return Vector3.zero;
				case CardinalDirections.South:
					return Vector3.forward + Vector3.right;
				case CardinalDirections.East:
					return Vector3.forward;
				case CardinalDirections.West:
					return Vector3.right;
				default:
					return Vector3.zero;
			}
		}

		public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
		{
			Bounds bounds = default;
			
			Vector3 min = new Vector3(0.0625f, 0.0f, 0.0625f);
			Vector3 max = new Vector3(0.9375f, 0.09375f, 0.9375f);
			
			bounds.SetMinMax(min + position, max + position);
			
			return bounds;
		}
		
		public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
			byte initResult = 0)
		{
			// Returns a constant face mask and 24 vertices, whatever the neighbours.
			vertexCount = 24;
			return 16;
		}
		
		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
		{
			BlockBuilder = blockBuilderFactory.CreateLilyPadBuilder();
			Vertices = BlockBuilder.Bounds2Vertices(_size);
		}

		public override void OnNeighborBlockChange(Service.Map.IBlocksProcessService blockProcessService,
			Vector3i position,
			Vector3i direction)
		{
			// Reacts only when direction is Up. Here position is the block under the pad, and the
			// pad at position + Up breaks unless position still holds water.
			if (direction != Vector3i.Up)
			{
				return;
			}

			Block block = Map.GetBlock(position.X, position.Y, position.Z);

			if (block != null && block.IsWater)
			{
				return;
			}

			BreakBlock(blockProcessService, position + Vector3i.Up);
		}
	}
}
