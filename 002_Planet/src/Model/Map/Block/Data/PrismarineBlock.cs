/*
 * Describes three prismarine variants chosen by metadata 0 to 2. Language keys, texture names and
 * atlas rects sit in parallel arrays in the same order. Metadata rejected by IsValidMetadata falls
 * back to index 0 for both face and name. PrismarineNames is static, so UpdateLocalization
 * refreshes names shared by every instance, and they stay null until it runs.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class PrismarineBlock : Block
    {
        /// <summary>
        /// Order here must match TextureNames and _textures, because all three are indexed by the
        /// same metadata value.
        /// </summary>
        private static readonly string[] PrismarineTypes =
        {
            LangResources.Blocks.Prismarine,
            LangResources.Blocks.PrismarineBricks,
            LangResources.Blocks.PrismarineDark
        };

        private static readonly string[] PrismarineNames = new string[PrismarineTypes.Length];

        private static readonly string[] TextureNames =
        {
            "prismarine",
            "prismarine_bricks",
            "prismarine_dark"
        };

        private readonly Rect[] _textures = new Rect[PrismarineTypes.Length];

        public PrismarineBlock(byte id, BlockMaterial material) : base(id, material)
        {
        }

        public override int SubBlocksCount => PrismarineTypes.Length;

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            if (!IsValidMetadata(metadata))
            {
                return _textures[0];
            }

            // Every face of a variant shows the same texture.
            return _textures[metadata];
        }

        public override string GetName(byte metadata = 0)
        {
            if (!IsValidMetadata(metadata))
            {
                return PrismarineNames[0];
            }

            return PrismarineNames[metadata];
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (int i = 0; i < TextureNames.Length; i++)
            {
                // Fills _textures in TextureNames order; GetFace returns empty rects until this
                // has run.
                _textures[i] = atlasResources.GetBlockTextureRect(TextureNames[i]);
            }
        }

        public override void UpdateLocalization()
        {
            for (int i = 0; i < PrismarineTypes.Length; i++)
            {
                PrismarineNames[i] = LangResources.Get(PrismarineTypes[i], "Blocks");
            }
        }
    }
}
