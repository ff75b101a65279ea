/*
 * Implements plank blocks in four wood variants chosen by metadata. Any metadata that fails
 * IsValidMetadata falls back to index 4, the "missing_block" texture and the Unknown name. The
 * type, texture and enum tables share the same index order.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class WoodenPlanksBlock : Block
    {
        private static readonly string[] PlanksTypes =
        {
            LangResources.Blocks.WoodOakPlanks,
            LangResources.Blocks.WoodSprucePlanks,
            LangResources.Blocks.WoodBirchPlanks,
            LangResources.Blocks.WoodJunglePlanks,
            LangResources.Blocks.Unknown
        };

        /// <summary>
        /// This array is static, so all instances share it. Each entry stays null until
        /// UpdateLocalization runs.
        /// </summary>
        private static readonly string[] PlanksNames = new string[PlanksTypes.Length];

        private static readonly string[] TexturesName =
        {
            "wood",
            "wood_spruce",
            "wood_birch",
            "wood_jungle",
            "missing_block",
        };

        private const int MissingBlockTextureIndex = 4;

        public override int SubBlocksCount => PlanksTypes.Length;

        /// <summary>
        /// The length of 5 must match TexturesName, which RegisterTexture walks.
        /// </summary>
        private readonly Rect[] _textures = new Rect[5];
        public WoodenPlanksBlock(byte id)
                        : base(id, BlockMaterial.Wood)
        {
        }

        /// <summary>
        /// Metadata is a byte, so only values above 3 fall back; for example, 7 gets the missing
        /// texture.
        /// </summary>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            if (!IsValidMetadata(metadata))
            {
                return _textures[MissingBlockTextureIndex];
            }

            return _textures[metadata];
        }

        /// <summary>
        /// Uses the same fallback as GetFace; the name comes from the localized array.
        /// </summary>
        public override string GetName(byte metadata = 0)
        {
            if (!IsValidMetadata(metadata))
            {
                return PlanksNames[MissingBlockTextureIndex];
            }

            return PlanksNames[metadata];
        }

        public override bool IsValidMetadata(short metadata)
        {
            return metadata <= 3;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (var i = 0; i < TexturesName.Length; i++)
            {
                _textures[i] = atlasResources.GetBlockTextureRect(TexturesName[i]);
            }
        }

        public override void UpdateLocalization()
        {
            for (int i = 0; i < PlanksTypes.Length; i++)
            {
                PlanksNames[i] = LangResources.Get(PlanksTypes[i], "Blocks");
            }
        }

        public enum WoodenPlanksMetadata
        {
            WoodOakPlanks = 0,
            WoodSprucePlanks = 1,
            WoodBirchPlanks = 2,
            WoodJunglePlanks = 3,
        }
    }
}
