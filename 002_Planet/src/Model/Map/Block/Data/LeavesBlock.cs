/*
 * Leaves block with four variants chosen by metadata, each with its own atlas texture and
 * localized name, all tinted with the biome service's default foliage colour. The names live in a
 * static array that every instance shares.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
	public class LeavesBlock : LeavesBaseBlock
	{
		private static readonly string[] LeavesTypes = { LangResources.Blocks.OakLeaves, LangResources.Blocks.SpruceLeaves, LangResources.Blocks.BirchLeaves, LangResources.Blocks.JungleLeaves };
		/// <summary>
		/// Must stay after LeavesTypes, because static initializers run in declaration order and
		/// this one reads its Length.
		/// </summary>
		private static readonly string[] LeavesNames = new string[LeavesTypes.Length];

		private readonly IBiomeColorService _biomeColorService;
		private readonly UnityEngine.Rect[] _textures = new UnityEngine.Rect[4];

		public override bool IsFullyOpaque { get { return false; } }

		public override int SubBlocksCount
		{
			get { return LeavesTypes.Length; }
		}

		public LeavesBlock(byte id, IBiomeColorService biomeColorService)
			: base(id, BlockMaterial.Leaves)
		{
			_biomeColorService = biomeColorService;
			LightOpacity = 1;
		}

		public override UnityEngine.Color GetColor(byte metadata)
		{
			return _biomeColorService.GetDefaultFoliageColor();
		}

		public override UnityEngine.Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0x0)
		{
			// Validity is checked on the whole byte, so the mask never changes a valid value. For
			// example, metadata 2 gives the leaves_birch texture, and 5 falls back to index 0.
			int value = metadata & 0x3;
			if (!IsValidMetadata(metadata))
				return _textures[0];

			return _textures[value];
		}

		public override string GetName(byte metadata = 0x0)
		{
			int value = metadata & 0x3;
			if (!IsValidMetadata(metadata))
				return LeavesNames[0];

			return LeavesNames[value];
		}

		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
		{
			BlockBuilder = blockBuilderFactory.CreateLeavesBuilder();
			Vertices = BlockBuilder.Vertices;
		}

		public override bool IsValidMetadata(short metadata)
		{
			// Valid only below four, which matches the four textures and names.
			return metadata < SubBlocksCount;
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_textures[0] = atlasResources.GetBlockTextureRect("leaves");
			_textures[1] = atlasResources.GetBlockTextureRect("leaves_spruce");
			_textures[2] = atlasResources.GetBlockTextureRect("leaves_birch");
			_textures[3] = atlasResources.GetBlockTextureRect("leaves_jungle");
		}

		public override void UpdateLocalization()
		{
			// Replaces every shared name from the Blocks string file, in LeavesTypes order.
			var strings = LangResources.Blocks.FileName;
			for (int i = 0; i < LeavesTypes.Length; i++)
			{
				LeavesNames[i] = LangResources.Get(LeavesTypes[i], strings);
			}
		}
	}
}
