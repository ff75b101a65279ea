/*
 * Defines a lever that attaches to a block face. Its metadata keeps a placement code in the low
 * three bits and an on/off flag in the value-8 bit. GetMetadata writes the placement code.
 * GetDirection, GetOffset, DirectionToRotation and GetSelectedBoundingBox all read the same code
 * through metadata & ~8, so their tables must stay in step. OnBlockActivated flips the flag, and
 * GetRedstoneStrength and GetStrongPower read it back as power 15 or 0. RegisterTexture must run
 * before GetFace returns useful rectangles.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class LeverBlock : AsymmetricBlock
	{
		/// <summary>
		/// Cobble texture rectangle, cut into pieces for the non-Top faces in GetFace.
		/// </summary>
		private Rect _baseTexture;
		/// <summary>
		/// Texture rectangle named by TextureName. GetFace cuts it into pieces when dir is Top, and
		/// GetPreviewFace returns it whole.
		/// </summary>
		private Rect _leverTexture;

		public override bool IsInteractive => true;
		
		/// <summary>
		/// Marks the lever as a non-cube, transparent block with zero light opacity that can
		/// provide power.
		/// </summary>
		public LeverBlock(byte id, Material.BlockMaterial material) : base(id, material)
		{
			IsCube = false;
			IsTransparent = true;
			LightOpacity = 0;
			CanProvidePower = true;
		}

		/// <summary>
		/// A block must exist at the hit position. Attaching to its Bottom side requires that block
		/// to be fully opaque, and any other side requires a normal cube.
		/// </summary>
		public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
		{
			Block atPos = Map.GetBlock(hitPosition);
			return 
				atPos != null &&
				(side == CardinalDirections.Bottom 
					? atPos.IsFullyOpaque 
					: atPos.IsNormalCube);
		}
		
		public override Quaternion DirectionToRotation(CardinalDirections direction, byte metadata = 0)
		{
			switch (direction)
			{
				case CardinalDirections.Top:
				{
					// Masks off the on/off bit so the rotation depends only on the placement code.
					// Code 0 gets the 90° yaw and any other code gets zero yaw.
					byte data = (byte) (metadata & (~8));

					return data != 0 
						? Quaternion.Euler(-90f, 0.0f, 0.0f) 
						: Quaternion.Euler(-90f, 90f, 0.0f);
				}
				case CardinalDirections.Bottom:
				{
					// Only code 5 turns 180° around Y. Every other code, 6 included, gets the 90°
					// rotation.
					byte data = (byte) (metadata & (~8));

					return data == 5 
						? Quaternion.Euler(90f, 180f, 0.0f) 
						: data == 6 
							? Quaternion.Euler(90f, 90f, 0.0f) 
							: Quaternion.Euler(90f, 90f, 0.0f);
				}
			}

			// Side placements use the base class rotation.
			return base.DirectionToRotation(direction, metadata);
		}

		public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
		{
			// Returns an empty array, so nothing collides with a lever.
			return new Bounds[0];
		}

		public override Vector2 GetCrashParticleFace(byte metaData = 0)
		{
			return GetFace(CubeFace.Front).position;
		}

		/// <summary>
		/// Reads the placement code and ignores the on/off bit. Codes 1–4 are the four sides, 0 and
		/// 7 are Top, and 5 and 6 are Bottom. Example: metadata 11 (8 | 3) decodes to South.
		/// </summary>
		public override CardinalDirections GetDirection(int direction)
		{
			return (byte) (direction & (~8)) switch
			{
				3 => CardinalDirections.South,
				4 => CardinalDirections.North,
				1 => CardinalDirections.West,
				2 => CardinalDirections.East,
				0 => CardinalDirections.Top,
				7 => CardinalDirections.Top,
				5 => CardinalDirections.Bottom,
				6 => CardinalDirections.Bottom,
				_ => CardinalDirections.North
			};
		}

		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
			byte metadata = 0)
		{
			// With dir Top, each face is a piece of the lever texture; otherwise each face is a
			// piece of the cobble texture. Scale and Translate pick the piece for each face.
			if (dir == CardinalDirections.Top)
			{
				switch (face)
				{
					case CubeFace.Top:
					case CubeFace.Bottom:
						return _leverTexture.Scale(0.125f, 0.125f).Translate(14,16);
					case CubeFace.Right:
					case CubeFace.Left:
					case CubeFace.Front:
					case CubeFace.Back:
						return _leverTexture.Scale(0.125f, 0.625f).Translate(14,0);
				}

				// A face not listed above gets the whole lever texture.
				return _leverTexture;
			}

			switch (face)
			{
				case CubeFace.Top:
					return _baseTexture.Scale(0.375f, 0.1875f).Translate(10,24);
				case CubeFace.Bottom:
					return _baseTexture.Scale(0.375f, 0.1875f).Translate(10,2);
				case CubeFace.Right:
					return _baseTexture.Scale(0.1875f, 0.5f).Translate(22,8);
				case CubeFace.Left:
					return _baseTexture.Scale(0.1875f, 0.5f).Translate(4,8);
				case CubeFace.Front:
				case CubeFace.Back:
					return _baseTexture.Scale(0.375f, 0.5f).Translate(10,8);
			}

			return _baseTexture;
		}

		public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
		{
			// Writes the placement code that GetDirection reads back. West gives 2, East 1, North
			// 3 and South 4. Bottom and Top pick one of two codes by whether cursorPos.X is zero;
			// for example, Top with X 0 gives 5.
			return direction switch
			{
				CardinalDirections.West => new BlockMetadata {DataLo = 2},
				CardinalDirections.East => new BlockMetadata {DataLo = 1},
				CardinalDirections.North => new BlockMetadata {DataLo = 3},
				CardinalDirections.South => new BlockMetadata {DataLo = 4},
				CardinalDirections.Bottom => new BlockMetadata {DataLo = cursorPos.X != 0 ? (byte) 0 : (byte) 7},
				CardinalDirections.Top => new BlockMetadata {DataLo = cursorPos.X != 0 ? (byte) 6 : (byte) 5},
				_ => new BlockMetadata {DataLo = 6}
			};
		}

		public override Vector3 GetOffset(byte metaData, Vector3i position)
		{
			// Gives the local offset for each placement code, masked the same way as GetDirection.
			// Code 4 moves to z 0.625, which matches its box in GetSelectedBoundingBox. Unknown
			// codes give zero.
			return (byte) (metaData & (~8)) switch
			{
				3 => new Vector3(0.3125f, 0.1875f, 0.0f),
				4 => new Vector3(0.3125f, 0.1875f, 0.625f),
				1 => new Vector3(0.0f, 0.1875f, 0.3125f),
				2 => new Vector3(0.625f, 0.1875f, 0.3125f),
				0 => new Vector3(0.25f, 0.375f, 0.25f),
				7 => new Vector3(0.25f, 0.375f, 0.25f),
				5 => new Vector3(0.25f, 0.0f, 0.25f),
				6 => new Vector3(0.25f, 0.0f, 0.25f),
				_ => Vector3.zero
			};
		}

		public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
		{
			return _leverTexture;
		}

		public override int GetRedstoneStrength(byte metadata = 0)
		{
			// Returns 15 while the value-8 bit is set and 0 otherwise, whatever the placement
			// code.
			return (metadata & 8) != 8 ? 0 : 15;
		}

		public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
		{
			Bounds bounds = default;

			Vector3 min;
			Vector3 max;

			// Picks a local min/max for the placement code and shifts it by position. Example:
			// code 4 at (10, 5, 2) spans (10.3125, 5.1875, 2.625) to (10.6875, 5.8125, 3). Any
			// other value uses the base box.
			switch ((byte) (metadata & (~8)))
			{
				case 4:
					min = new Vector3(0.3125f, 0.1875f, 0.625f);
					max = new Vector3(0.6875f, 0.8125f, 1.0f);
					break;
				case 3:
					min = new Vector3(0.3125f, 0.1875f, 0.0f);
					max = new Vector3(0.6875f, 0.8125f, 0.375f);
					break;
				case 2:
					min = new Vector3(0.625f, 0.1875f, 0.3125f);
					max = new Vector3(1.0f, 0.8125f, 0.6875f);
					break;
				case 1:
					min = new Vector3(0.0f, 0.1875f, 0.3125f);
					max = new Vector3(0.375f, 0.8125f, 0.6875f);
					break;
				case 5:
				case 6:
					min = new Vector3(0.25f, 0.0f, 0.25f);
					max = new Vector3(0.75f, 0.625f, 0.75f);
					break;
				case 0:
				case 7:
					min = new Vector3(0.25f, 0.375f, 0.25f);
					max = new Vector3(0.75f, 1, 0.75f);
					break;
				default:
					return base.GetSelectedBoundingBox(position, metadata);
			}

			bounds.SetMinMax(min + position, max + position);

			return bounds;
		}

		public override int GetStrongPower(Vector3i position, CardinalDirections direction)
		{
			// Reads the metadata stored in the map at position rather than a passed value.
			byte currentMeta = Map.GetBlockData(position).Metadata;

			if (GetRedstoneStrength(currentMeta) == 0)
			{
				return 0;
			}

			// When the lever is on, only the direction opposite its decoded placement receives 15.
			// Example: metadata 11 decodes to South, so only South's inverse gets power.
			return GetDirection(currentMeta).Inverse() != direction ? 0 : 15;
		}
		
		public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0)
		{
			// Returns a fixed face mask and 40 vertices, whatever the neighbours and metadata.
			vertexCount = 40;
			return (byte) (62 & 0xfe);
		}

		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
		{
			BlockBuilder = blockBuilderFactory.CreateLeverBuilder();
			// Takes the vertices from the lever builder so they match its geometry.
			Vertices = BlockBuilder.Vertices;
		}

		public override Vector3i? OnBlockActivated(Service.Map.IBlocksProcessService blocksProcessService,
			Vector3i position, BlockData blockData)
		{
			// Toggles only the on/off bit and writes the block back through the service, keeping
			// the id and placement code. The returned position is the changed block.
			blockData.Data ^= 8;
			blocksProcessService.PutBlockData(blockData.Id, blockData.Data, position);
			return position;
		}

		public override void OnNeighborBlockChange(Service.Map.IBlocksProcessService blockProcessService,
			Vector3i position, Vector3i direction)
		{
			// Reads the metadata at position + direction, which is also the cell that gets broken.
			Vector3i nearestPosition = position + direction;
			
			byte currentMeta = Map.GetBlockData(nearestPosition).Metadata;
			
			bool needBreak = false;
			
			// Breaks only when position no longer holds a block and direction equals the inverse
			// of the direction decoded from that metadata.
			if (Map.GetBlock(position) == null)
			{
				needBreak = direction == (Vector3i) GetDirection(currentMeta).Inverse();
			}

			if (needBreak)
			{
				BreakBlock(blockProcessService, nearestPosition);
			}
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_leverTexture = atlasResources.GetBlockTextureRect(TextureName);
			// The base always uses the cobble texture, whatever TextureName is.
			_baseTexture = atlasResources.GetBlockTextureRect("cobble");
		}
	}
}
