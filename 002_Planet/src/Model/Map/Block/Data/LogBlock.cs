/*
 * Defines a log with four wood types and three axis orientations packed into one metadata byte.
 * The low two bits pick the type, and the values 4 and 8 pick which pair of faces shows the end
 * texture. GetMetadata builds that byte from the clicked side, GetFace decodes it, and GetName
 * uses the type bits. UpdateLocalization fills the names and RegisterTexture fills the textures,
 * so both must run before lookups.
 */
using Planet.Model.Map.Block.Builder;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class LogBlock : Block
	{
		/// <summary>
		/// The order matches LogMetadata and the _sideTextures slots.
		/// </summary>
		private static readonly string[] LogTypes =
		{
			LangResources.Blocks.WoodOak, 
			LangResources.Blocks.WoodSpruce, 
			LangResources.Blocks.WoodBirch,
			LangResources.Blocks.WoodJungle
		};

		/// <summary>
		/// Static, so all instances share it. Entries stay null until UpdateLocalization runs.
		/// </summary>
		private static readonly string[] LogNames = new string[LogTypes.Length];

		private readonly Rect[] _sideTextures = new Rect[4];
		private Rect _topTexture;

		public enum LogMetadata
		{
			Oak,
			Spruce,
			Birch,
			Jungle
		};

		public override int SubBlocksCount => LogTypes.Length;

		public LogBlock(byte id) : base(id, BlockMaterial.Wood)
		{
			
		}

		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
			byte metadata = 0)
		{
			// When both axis bits are set they are cleared, so every face falls through to the
			// side texture.
			if ((metadata & 12) == 12)
			{
				metadata ^= 12;
			}
			else
			{
				switch (face)
				{
					case CubeFace.Top:
					case CubeFace.Bottom:
						// With the axis bits at zero, the end texture shows on top and bottom. Bit
						// 4 moves it to left/right and bit 8 to front/back.
						if ((metadata & 12) == 0)
						{
							return _topTexture;
						}

						break;
					case CubeFace.Right:
					case CubeFace.Left:
						if ((metadata & 4) == 4)
						{
							return _topTexture;
						}

						break;
					case CubeFace.Front:
					case CubeFace.Back:
						if ((metadata & 8) == 8)
						{
							return _topTexture;
						}

						break;
				}
			}

			// The type bits choose the side texture. Example: metadata 6 is type 2, so it gets the
			// birch side, with the end texture on left/right.
			int subType = metadata & 3;

			if (_sideTextures.Length <= subType)
			{
				return _sideTextures[0];
			}

			return _sideTextures[subType];
		}

		public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos,
			byte currentSubBlock)
		{
			// The axis value is 2 minus bits 1–2 of the direction: 2 gives axis 0, 1 gives 4, and
			// 0 gives 8. Example: sub-block 2 with those bits equal to 1 yields 2 | 4 = 6.
			return new BlockMetadata
			{
				DataLo = (byte) (currentSubBlock | (((2 - ((byte) direction >> 1 & 3)) << 2)))
			};
		}

		public override string GetName(byte metadata = 0)
		{
			// Only the type bits choose the name, but if IsValidMetadata rejects the full byte,
			// the first name is used.
			int meta = metadata & 3;
			
			if (!IsValidMetadata(metadata))
			{
				return LogNames[0];
			}

			return LogNames[meta];
		}
		
		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
		{
			BlockBuilder = blockBuilderFactory.CreateLogBlockBuilder();
			Vertices = BlockBuilder.Bounds2Vertices(DefaultSize);
		}

		public override bool IsPlacedRelativePlayer()
		{
			return false;
		}

		/// <summary>
		/// Slots 0–3 follow the LogTypes order.
		/// </summary>
		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_topTexture = atlasResources.GetBlockTextureRect("tree_top");
			_sideTextures[0] = atlasResources.GetBlockTextureRect("tree_side");
			_sideTextures[1] = atlasResources.GetBlockTextureRect("tree_spruce");
			_sideTextures[2] = atlasResources.GetBlockTextureRect("tree_birch");
			_sideTextures[3] = atlasResources.GetBlockTextureRect("tree_jungle");
		}

		public override void UpdateLocalization()
		{
			for (int i = 0; i < LogTypes.Length; i++)
			{
				LogNames[i] = LogTypes[i].Get("Blocks");
			}
		}
	}
}
