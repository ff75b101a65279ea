/*
 * Describes a stone block with four variants chosen by metadata 0 to 3, each with its own
 * localized name and atlas texture. RegisterTexture and UpdateLocalization fill the lookup arrays
 * that GetFace and GetName read, so both must run first. Before they run, GetFace returns default
 * rects and GetName returns null entries.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class StoneBrickBlock : Block
    {
        /// <summary>
        /// These values double as indices into BlockTypes, BlockNames, BlockTexturesName and
        /// _textures, so the order of all four must match.
        /// </summary>
        public enum StoneBrickMetadata
        {
            StoneBrick = 0,
            MossyStoneBrick = 1,
            CrackedStoneBrick = 2,
            ChiseledStoneBrick = 3,
        }

        public override int SubBlocksCount => BlockTypes.Length;

        private readonly Rect[] _textures = new Rect[4];

        private static readonly string[] BlockTypes =
        {
            LangResources.Blocks.StoneBrick,
            LangResources.Blocks.MossyStoneBrick,
            LangResources.Blocks.CrackedStoneBrick,
            LangResources.Blocks.ChiseledStoneBrick
        };

        /// <summary>
        /// The array is static, so one UpdateLocalization call relabels every instance; its entries
        /// stay null until that call runs.
        /// </summary>
        private static readonly string[] BlockNames = new string[BlockTypes.Length];

        private static readonly string[] BlockTexturesName =
        {
            "stone_brick", "mossystone_brick", "crackedstone_brick", "chiseledstone_brick"
        };

        public StoneBrickBlock(byte id) : base(id, BlockMaterial.Stone)
        {
        }

        public override string GetName(byte metadata = 0)
        {
            // Metadata that IsValidMetadata rejects falls back to the plain variant at index 0.
            return IsValidMetadata(metadata) ? BlockNames[metadata] : BlockNames[0];
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (int i = 0; i < BlockTexturesName.Length; i++)
                _textures[i] = atlasResources.GetBlockTextureRect(BlockTexturesName[i]);
        }

        public override void UpdateLocalization()
        {
            for (int i = 0; i < BlockTypes.Length; ++i)
                BlockNames[i] = LangResources.Get(BlockTypes[i], "Blocks");
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            return IsValidMetadata(metadata) ? _textures[metadata] : _textures[(byte) StoneBrickMetadata.StoneBrick];
        }
    }
}
