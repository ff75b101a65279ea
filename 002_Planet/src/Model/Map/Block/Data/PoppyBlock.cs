/*
 * Defines a flower with nine variants selected by metadata. Names, atlas texture names and loaded
 * rectangles sit in parallel arrays in PoppyMetadata order. GetFace and GetName index them
 * directly and fall back to variant 0 when metadata is out of range. GetSelectedBoundingBox gives
 * each variant its own box. RegisterTexture and UpdateLocalization must run before faces or names
 * are read.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class PoppyBlock : FlowerBlock
	{
		public enum PoppyMetadata
		{
			Poppy,
			BlueOrchid,
			Allum,
			AzureBluet,
			RedTulip,
			OrangeTulip,
			WhiteTulip,
			PinkTulip,
			OxeyeDaisy
		}
		
		private static readonly string[] BlockFlowerTypes =
		{
			LangResources.Blocks.Poppy,
			LangResources.Blocks.BlueOrchid,
			LangResources.Blocks.Allium,
			LangResources.Blocks.AzureBluet,
			LangResources.Blocks.RedTulip,
			LangResources.Blocks.OrangeTulip,
			LangResources.Blocks.WhiteTulip,
			LangResources.Blocks.PinkTulip,
			LangResources.Blocks.OxeyeDaisy
		};
		
		/// <summary>
		/// Static, so all instances share it. Entries are null until UpdateLocalization runs.
		/// </summary>
		private static readonly string[] BlockFlowerNames = new string[BlockFlowerTypes.Length];

		/// <summary>
		/// Atlas names in the same order as BlockFlowerTypes.
		/// </summary>
		private static readonly string[] BlockFlowerTextures =
		{
			"poppy", 
			"blue_orchid", 
			"allium", 
			"azure_bluet", 
			"red_tulip", 
			"orange_tulip", 
			"white_tulip", 
			"pink_tulip", 
			"oxeye_daisy"
		};
		
		private readonly Rect[] _textures = new Rect[BlockFlowerTypes.Length];
		
		/// <summary>
		/// Hard-coded 9, equal to the length of each variant array.
		/// </summary>
		public override int SubBlocksCount => 9;

		public PoppyBlock(byte id) : base(id)
		{
		}
		
		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
			byte metadata = 0)
		{
			// Every face uses the variant's texture. Metadata of 9 or more maps to the first
			// texture.
			return metadata >= BlockFlowerTextures.Length ? _textures[0] : _textures[metadata];
		}

		public override string GetName(byte metadata = 0)
		{
			// Out-of-range metadata is clamped to the first name instead of indexing past the
			// array.
			if (metadata >= BlockFlowerNames.Length)
			{
				metadata = 0;
			}
			
			return BlockFlowerNames[metadata];
		}
		
		public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
		{
			Bounds bounds = default;

			Vector3 min;
			Vector3 max;

			// Poppy and any unlisted value use the default box. Example: metadata 5 spans 0.3–0.7
			// across and 0.78 high, shifted by position.
			switch ((PoppyMetadata) metadata)
			{
				case PoppyMetadata.BlueOrchid:
					min = new Vector3(0.19f, 0.0f, 0.19f);
					max = new Vector3(0.81f, 0.69f, 0.81f);
					break;
				case PoppyMetadata.Allum:
					min = new Vector3(0.25f, 0.0f, 0.25f);
					max = new Vector3(0.75f, 0.6f, 0.75f);
					break;
				case PoppyMetadata.AzureBluet:
					min = new Vector3(0.3f, 0.0f, 0.3f);
					max = new Vector3(0.7f, 0.5f, 0.7f);
					break;
				case PoppyMetadata.RedTulip:
				case PoppyMetadata.OrangeTulip:
				case PoppyMetadata.WhiteTulip:
				case PoppyMetadata.PinkTulip:
					min = new Vector3(0.3f, 0.0f, 0.3f);
					max = new Vector3(0.7f, 0.78f, 0.7f);
					break;
				case PoppyMetadata.OxeyeDaisy:
					min = new Vector3(0.385f, 0.0f, 0.385f);
					max = new Vector3(0.615f, 0.64f, 0.615f);
					break;
				default:
					min = new Vector3(0.305f, 0.0f, 0.305f);
					max = new Vector3(0.695f, 0.71f, 0.695f);
					break;
			}

			bounds.SetMinMax(min + position, max + position);

			return bounds;
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			// The loop bound is BlockFlowerTypes, so BlockFlowerTextures and _textures must be at
			// least that long.
			for(int i = 0; i < BlockFlowerTypes.Length; i++)
			{
				_textures[i] = atlasResources.GetBlockTextureRect(BlockFlowerTextures[i]);
			}
		}

		public override void UpdateLocalization()
		{
			for (int i = 0; i < BlockFlowerTypes.Length; i++)
			{
				BlockFlowerNames[i] = BlockFlowerTypes[i].Get("Blocks");
			}
		}
	}
}
