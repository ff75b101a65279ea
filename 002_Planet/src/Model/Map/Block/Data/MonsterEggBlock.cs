/*
 * Defines a stone-material block with six variants chosen directly by metadata. GetFace and
 * GetName index parallel arrays with the metadata byte. They fall back to index 0 when
 * IsValidMetadata rejects it. RegisterTexture and UpdateLocalization fill those arrays and must
 * run first.
 */
using Planet.Model.Map.Block.Builder;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class MonsterEggBlock : Block
	{
		/// <summary>
		/// The order must match the Metadata enum and the _textures slots.
		/// </summary>
		private static readonly string[] BlockTypes =
		{
			LangResources.Blocks.StoneMonsterEgg,
			LangResources.Blocks.CobblestoneMonsterEgg,
			LangResources.Blocks.StoneBrickMonsterEgg,
			LangResources.Blocks.MossyStoneBrickMonsterEgg,
			LangResources.Blocks.CrackedStoneBrickMonsterEgg,
			LangResources.Blocks.ChiseledStoneBrickMonsterEgg
		};
		
		/// <summary>
		/// Static, so all instances share it. Entries are null until UpdateLocalization runs.
		/// </summary>
		private static readonly string[] BlockNames = new string[BlockTypes.Length];

		/// <summary>
		/// Sized six to match BlockTypes. RegisterTexture sets indices 0–5.
		/// </summary>
		private readonly Rect[] _textures = new Rect[6];
		
		public enum Metadata
		{
			StoneMonsterEgg,
			CobblestoneMonsterEgg,
			StoneBrickMonsterEgg,
			MossyStoneBrickMonsterEgg,
			CrackedStoneBrickMonsterEgg,
			ChiseledStoneBrickMonsterEggr
		}

		public override int SubBlocksCount => BlockTypes.Length;

		public MonsterEggBlock(byte id) : base(id, BlockMaterial.Stone)
		{
		}

		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
			byte metadata = 0)
		{
			// Every face gets the same texture. Example: metadata 3 gives the mossystone_brick
			// texture.
			return !IsValidMetadata(metadata) ? _textures[0] : _textures[metadata];
		}

		public override string GetName(byte metadata = 0)
		{
			return !IsValidMetadata(metadata) ? BlockNames[0] : BlockNames[metadata];
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_textures[0] = atlasResources.GetBlockTextureRect("stone");
			_textures[1] = atlasResources.GetBlockTextureRect("cobble");
			_textures[2] = atlasResources.GetBlockTextureRect("stone_brick");
			_textures[3] = atlasResources.GetBlockTextureRect("mossystone_brick");
			_textures[4] = atlasResources.GetBlockTextureRect("crackedstone_brick");
			_textures[5] = atlasResources.GetBlockTextureRect("chiseledstone_brick");
		}

		public override void UpdateLocalization()
		{
			for (int i = 0; i < BlockTypes.Length; i++)
			{
				BlockNames[i] = BlockTypes[i].Get("Blocks");
			}
		}
	}
}
