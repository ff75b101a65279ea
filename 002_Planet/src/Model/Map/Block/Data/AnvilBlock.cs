/*
 * Defines an anvil: a directional, non-cube, transparent block drawn from four textured parts.
 * RegisterTexture has to run before rendering, because every face rectangle stays empty until it
 * fills them from the texture atlas. The two lowest metadata bits hold the facing, written by
 * GetMetadata and read by GetDirection and GetSelectedBoundingBox. Bits 2 and 3 choose the damage
 * texture on the top of part 4. GetVisibleFaces adds to the base face mask and vertex count to
 * cover the anvil's extra geometry.
 */
using Planet.Enums;
using Planet.Tools.Map;
using UnityEngine;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools;

namespace Planet.Model.Map.Block.Data {
	public class AnvilBlock : DirectionalBlock {
		private Rect _bottomTexture;
		private Rect _itemTexture;
		private Rect _part1SideTexture;
		private Rect _part1TopTexture;
		private Rect _part2LongSideTexture;
		private Rect _part2ShortSideTexture;
		private Rect _part2TopTexture;
		private Rect _part3LongSideTexture;
		private Rect _part3ShortSideTexture;
		private Rect _part4BottomTexture;
		private Rect _part4LongSideTexture;
		private Rect _part4ShortSideTexture;
		private Rect _part4SlightlyDamagedTexture;
		private Rect _part4TopTexture;
		private Rect _part4VeryDamagedTexture;

		public AnvilBlock(byte id, BlockMaterial material)
			: base(id, material) {
			// The anvil does not fill its cell, so it is marked non-cube and transparent, and it
			// blocks no light.
			IsCube = false;
			IsTransparent = true;
			LightOpacity = 0;
		}

		public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata) {
			// Collision reuses the selection box, so the collision footprint narrows to 0.75 along
			// the same axis as the facing.
			return new[] { GetSelectedBoundingBox(position, metadata) };
		}

		public override Vector2 GetCrashParticleFace(byte metaData = 0) {
			// NextDouble()/10 is a value in [0, 0.1). After the adjust factor is subtracted, the
			// result is clamped to [0, max] and added to the origin of the bottom texture, which
			// picks a random spot for the particle.
			float pFaceX = Mathf.Clamp(((float)Rnd.NextDouble() / 10f) - ParticleFaceAdjustFactor, 0f, MaxParticleFaceOffsetX);
			float pFaceY = Mathf.Clamp(((float)Rnd.NextDouble() / 10f) - ParticleFaceAdjustFactor, 0f, MaxParticleFaceOffsetY);
			return new Vector2(_bottomTexture.x + pFaceX, _bottomTexture.y + pFaceY);
		}

		public override CardinalDirections GetDirection(int direction) {
			// Only the two lowest bits count here. For example, 5 & 3 = 1 gives West.
			switch (direction & 3) {
				case 0:
					return CardinalDirections.North;
				case 1:
					return CardinalDirections.West;
				case 2:
					return CardinalDirections.South;
				case 3:
					return CardinalDirections.East;
			}
			return CardinalDirections.North;
		}

		public Rect GetFace(CubeFace face, int partNumber, CardinalDirections dir = CardinalDirections.North,
			byte metaData = 0) {
			switch (partNumber) {
				case 1:
					// Part 1 uses the same rectangle for its top and bottom, and another rectangle
					// for all four sides.
					if (face == CubeFace.Top || face == CubeFace.Bottom) {
						return _part1TopTexture;
					}
					else {
						return _part1SideTexture;
					}

				case 2:
					if (face == CubeFace.Front || face == CubeFace.Back) {
						return _part2LongSideTexture;
					}
					else if (face == CubeFace.Left || face == CubeFace.Right) {
						return _part2ShortSideTexture;
					}
					else {
						return _part2TopTexture;
					}

				case 3:
					if (face == CubeFace.Front || face == CubeFace.Back) {
						return _part3LongSideTexture;
					}
					else {
						return _part3ShortSideTexture;
					}

				case 4:
					if (face == CubeFace.Top) {
						// Bits 2 and 3 select the damage state. A value of 4 is slightly damaged,
						// 8 is very damaged, and 0 or 12 shows the intact top. For example,
						// metadata 9 gives 9 & 12 = 8, so the top is very damaged.
						switch (metaData & 12) {
							case 4:
								return _part4SlightlyDamagedTexture;
							case 8:
								return _part4VeryDamagedTexture;
							default:
								return _part4TopTexture;
						}
					}
					else if (face == CubeFace.Bottom) {
						return _part4BottomTexture;
					}
					else if (face == CubeFace.Front || face == CubeFace.Back) {
						return _part4LongSideTexture;
					}
					else if (face == CubeFace.Left || face == CubeFace.Right) {
						return _part4ShortSideTexture;
					}
					else {
						return _part4BottomTexture;
					}
			}
			// A part number outside 1 to 4 falls back to the bottom texture of part 4.
			return _part4BottomTexture;
		}

		public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos) {
			// The facing goes into the low bits of DataLo, and DataHi stays zero. Because every
			// value here is 0 to 3, a newly placed anvil has its damage bits clear and shows the
			// intact top.
			switch (direction) {
				case CardinalDirections.North:
					return new BlockMetadata(0, 0);
				case CardinalDirections.South:
					return new BlockMetadata(2, 0);
				case CardinalDirections.East:
					return new BlockMetadata(1, 0);
				case CardinalDirections.West:
					return new BlockMetadata(3, 0);
			}
			return new BlockMetadata(0, 0);
		}

		public override Rect GetPreviewFace(CubeFace face, byte metaData = 0) {
			return _itemTexture;
		}

		public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata) {
			// For facing values 0 and 2, the box narrows along z. For 1 and 3, it narrows along x.
			// For example, position (2,5,7) with metadata 1 gives center (2.5,5.5,7.5) and size
			// (0.75,1,1), so x runs from 2.125 to 2.875.
			switch (metadata & 3) {
				case 0:
				case 2:
					return new Bounds((Vector3)position + Vector3.one / 2,
						new Vector3(1.0f, 1.0f, 0.75f));
				case 1:
				case 3:
					return new Bounds((Vector3)position + Vector3.one / 2,
						new Vector3(0.75f, 1.0f, 1.0f));
			}
			return base.GetSelectedBoundingBox(position, metadata);
		}

		public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0) {
			// Face bits 0 and 1 are set in the mask before it is passed to the base calculation.
			initResult |= 1 | (1 << 1);
			byte result = base.GetVisibleFaces(blockData, worldPos, out vertexCount, initResult);
			// When the block directly above is also an anvil, face bit 4 is set as well.
			if (Map.GetBlockData(worldPos + Vector3i.Up).Id == Id) {
				result |= 1 << 4;
			}

			// The 60 extra vertices are added only when the base found some geometry, so a fully
			// hidden anvil keeps a count of zero. For example, 24 becomes 84.
			if (vertexCount != 0) {
				vertexCount += 60;
			}

			return result;
		}

		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory) {
			BlockBuilder = blockBuilderFactory.CreateAnvilBuilder();
		}

		public override void RegisterTexture(IAtlasResources atlasResources) {
			// Every part rectangle is a scaled and translated sub-rectangle of the anvil_bottom
			// texture.
			_bottomTexture = atlasResources.GetBlockTextureRect("anvil_bottom");
			_part1SideTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 0.75f, 0.25f), 4, 0);
			_part1TopTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 0.75f, 0.75f), 4, 4);
			_part2LongSideTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 0.625f, 0.0625f), 6, 8);
			_part2ShortSideTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 0.5f, 0.0625f), 8, 8);
			_part2TopTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 0.625f, 0.5f), 6, 8);
			_part3LongSideTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 0.5f, 0.3125f), 8, 10);
			_part3ShortSideTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 0.25f, 0.3125f), 12, 10);
			_part4LongSideTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 1.0f, 0.375f), 0, 20);
			_part4ShortSideTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 0.625f, 0.375f), 6, 20);
			_part4BottomTexture =
				EnhancedMath.Translate(EnhancedMath.Scale(_bottomTexture, 1.0f, 0.625f), 0, 6);
			// The top and both damage variants come from their own atlas entries. They use the
			// same scale and offset as the part 4 bottom, so they line up with it.
			_part4TopTexture =
				EnhancedMath.Translate(
					EnhancedMath.Scale(atlasResources.GetBlockTextureRect("anvil_top"), 1.0f, 0.625f), 0, 6);
			_part4SlightlyDamagedTexture =
				EnhancedMath.Translate(
					EnhancedMath.Scale(atlasResources.GetBlockTextureRect("anvil_slightly_damaged"), 1.0f,
						0.625f), 0, 6);
			_part4VeryDamagedTexture =
				EnhancedMath.Translate(
					EnhancedMath.Scale(atlasResources.GetBlockTextureRect("anvil_very_damaged"), 1.0f, 0.625f),
					0, 6);
			// The item texture is kept unscaled, and previews show it on every face.
			_itemTexture = atlasResources.GetBlockTextureRect("anvil_item");
		}
	}
}
