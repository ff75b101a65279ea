/*
 * Thin ladder panel attached to the side of a solid block. GetMetadata stores a direction code
 * from 2 to 5, and GetDirection decodes it for the offset, the selection box and the support
 * check. The ladder has no collision boxes and breaks when the cell it faces is empty.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class LadderBlock : AsymmetricBlock
	{
		private const float ThicknessBlock = 0.125f;
		private Rect _sideTexture;

		protected override Vector3 DefaultSize
		{
			// The width is inset by ZFightingOffset on both sides, and the depth is the 0.125
			// panel thickness.
			get { return new Vector3(1 - 2 * BlockBuilder.ZFightingOffset, 1, ThicknessBlock); }
		}

		public LadderBlock(byte id)
			: base(id, BlockMaterial.Circuits)
		{
			IsCube = false;
			IsTransparent = true;
			LightOpacity = 0;
		}

		public override bool CanBePlaced(CardinalDirections side,  Vector3i hitPosition)
		{
			// Only horizontal sides are accepted. The hit block must exist, be opaque, not be
			// leaves and not have id 60 or 44, and the base checks must also pass.
			var canBePlaced = side != CardinalDirections.Bottom && side != CardinalDirections.Top;

			var block = Map.GetBlock(hitPosition.X, hitPosition.Y, hitPosition.Z);
			var condition = block != null && !block.IsTransparent && (block.Material != BlockMaterial.Leaves) && block.Id != 60 && block.Id != 44;

			return (canBePlaced) && condition && base.CanBePlaced(side, hitPosition);
		}

		public override Vector3i GetAlphaCoords(CubeFace face)
		{
			return Vector3i.Zero;
		}

		public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
		{
			return new Bounds[0];
		}

		public override CardinalDirections GetDirection(int direction)
		{
			// Inverse of GetMetadata's codes; 0, 1 and any unknown code fall back to North.
			switch (direction)
			{
				case 2:
					return CardinalDirections.North;
				case 3:
					return CardinalDirections.South;
				case 4:
					return CardinalDirections.East;
				case 5:
					return CardinalDirections.West;
				default:
					return CardinalDirections.North;
			}
		}

		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0x0)
		{
			// Top and bottom get an empty rect, left and right get the thin side strip, and front
			// and back get the base front texture.
			if (face == CubeFace.Top || face == CubeFace.Bottom)
				return new Rect(0, 0, 0, 0);
			if (face == CubeFace.Left || face == CubeFace.Right)
				return _sideTexture;

			return base.GetFace(CubeFace.Front, dir, metadata);
		}

		public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
		{
			var metadata = new BlockMetadata();
			// Stores the opposite code. Placing toward West writes 4, which GetDirection reads
			// back as East, and the same holds for the other three. Top and Bottom leave DataLo as
			// constructed.
			switch (direction)
			{
				case CardinalDirections.West:
					metadata.DataLo = 4;
					break;
				case CardinalDirections.East:
					metadata.DataLo = 5;
					break;
				case CardinalDirections.North:
					metadata.DataLo = 3;
					break;
				case CardinalDirections.South:
					metadata.DataLo = 2;
					break;
			}

			return metadata;
		}

		public override Vector3 GetOffset(byte metaData, Vector3i position)
		{
			// Gives the panel origin for each decoded direction from ThicknessBlock and
			// ZFightingOffset; any other direction defers to the base offset.
			switch (GetDirection(metaData))
			{
				case CardinalDirections.East:
					return new Vector3(1 - ThicknessBlock - BlockBuilder.ZFightingOffset, 0, 1 - BlockBuilder.ZFightingOffset);
				case CardinalDirections.West:
					return new Vector3(ThicknessBlock + BlockBuilder.ZFightingOffset, 0, 0 + BlockBuilder.ZFightingOffset);
				case CardinalDirections.South:
					return new Vector3(1 - BlockBuilder.ZFightingOffset, 0, ThicknessBlock + BlockBuilder.ZFightingOffset);
				case CardinalDirections.North:
					return new Vector3(0 + BlockBuilder.ZFightingOffset, 0, 1 - ThicknessBlock - BlockBuilder.ZFightingOffset);
				default:
					return base.GetOffset(metaData, position);
			}
		}

		public override Rect GetPreviewFace(CubeFace face, byte metaData = 0x0)
		{
			return base.GetPreviewFace(CubeFace.Front, metaData);
		}

		public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
		{
			var bounds = new Bounds();
			Vector3 min;
			Vector3 max;

			// The box is a 0.125-thick slab on the side named by the direction. For example, East
			// at position (10, 5, 3) gives min (10.875, 5, 3) and max (11, 6, 4).
			switch (GetDirection(metadata))
			{
				case CardinalDirections.East:
					min = new Vector3(1 - ThicknessBlock, 0, 0);
					max = Vector3.one;
					break;
				case CardinalDirections.West:
					min = Vector3.zero;
					max = new Vector3(ThicknessBlock, 1, 1);
					break;
				case CardinalDirections.South:
					min = Vector3.zero;
					max = new Vector3(1, 1, ThicknessBlock);
					break;
				case CardinalDirections.North:
					min = new Vector3(0, 0, 1 - ThicknessBlock);
					max = Vector3.one;
					break;
				default:
					return base.GetSelectedBoundingBox(position, metadata);
			}

			bounds.SetMinMax(min + (Vector3)position, max + (Vector3)position);
			return bounds;
		}

		public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0)
		{
			// 51 sets bits 0, 1, 4 and 5 in the seed passed to the base, and 207 then clears bits
			// 4 and 5 from the result. Eight vertices are added to the base count.
			byte result = (byte)(initResult | 51);
			result = base.GetVisibleFaces(blockData, worldPos, out vertexCount, result);
			result &= 207;
			vertexCount += 8;
			return result;
		}

		public override bool IsPlacedRelativePlayer()
		{
			return false;
		}

		public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position, Vector3i direction)
		{
			// Changes above or below never break the ladder.
			if (direction == Vector3i.Up || direction == Vector3i.Down)
				return;

			// The ladder checked sits at position plus direction. It is broken when the cell its
			// metadata direction points to holds no block.
			position += direction;

			var metadata = Map.GetBlockData(position).Metadata;
			var nextPos = position + (Vector3i)GetDirection(metadata);
			var block = Map.GetBlock(nextPos.X, nextPos.Y, nextPos.Z);

			if (block == null)
			{
				BreakBlock(blockProcessService, position, null, false);
			}
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			base.RegisterTexture(atlasResources);
			// The side strip is the ladder texture narrowed to the 0.125 thickness, made after the
			// base registers the main texture.
			_sideTexture = EnhancedMath.Scale(atlasResources.GetBlockTextureRect(TextureName), ThicknessBlock, 1);
		}
	}
}
