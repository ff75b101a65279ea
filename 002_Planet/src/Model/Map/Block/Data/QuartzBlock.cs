/*
 * Represents plain, chiseled and pillar quartz, where the pillar has two extra metadata values, 3
 * and 4, for its other axes. GetMetadata turns the placement direction into one of those values.
 * GetFace maps metadata and face onto the three registered textures, and GetName clamps metadata
 * onto the three localized names. QuartzNames is static and stays null until UpdateLocalization
 * fills it.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class QuartzBlock : Block
    {
        private static readonly string[] QuartzTypes =
        {
            LangResources.Blocks.Quartz,
            LangResources.Blocks.ChiseledQuartz,
            LangResources.Blocks.PillarQuartz
        };

        private static readonly string[] QuartzNames = new string[QuartzTypes.Length];
        /// <summary>
        /// Index 0 plain, 1 chiseled, 2 pillar, matching the order in RegisterTexture.
        /// </summary>
        private readonly Rect[] _textures = new Rect[QuartzTypes.Length];

        public QuartzBlock(byte id, BlockMaterial material) : base(id, material)
        {
        }

        public override int SubBlocksCount => QuartzTypes.Length;

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Metadata 0 to 2 are upright: top and bottom always show the plain texture, while the
            // sides show the variant's own. For example, metadata 1 has chiseled sides and plain
            // ends.
            switch (metadata)
            {
                case 0:
                case 1:
                case 2:
                    switch (face)
                    {
                        case CubeFace.Top:
                        case CubeFace.Bottom:
                            return _textures[0];
                        default:
                            return _textures[metadata];
                    }

                // Metadata 3 shows the plain texture on Left and Right and the pillar texture on
                // the other four faces.
                case 3:
                    switch (face)
                    {
                        case CubeFace.Left:
                        case CubeFace.Right:
                            return _textures[0];
                        default:
                            return _textures[2];
                    }

                // Metadata 4 does the same with Back and Front as the plain faces.
                case 4:
                    switch (face)
                    {
                        case CubeFace.Back:
                        case CubeFace.Front:
                            return _textures[0];
                        default:
                            return _textures[2];
                    }

                // Any other metadata, for example 9, shows the plain texture on every face.
                default:
                    return _textures[0];
            }
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos,
            byte currentSubBlock)
        {
            var result = new BlockMetadata {DataLo = currentSubBlock};

            // Only the last sub-block, index 2 while SubBlocksCount is 3, looks at direction. West
            // or East gives 3, South or North gives 4, and any other direction keeps 2.
            if (currentSubBlock == SubBlocksCount - 1)
            {
                switch (direction)
                {
                    case CardinalDirections.West:
                    case CardinalDirections.East:
                        result.DataLo = 3;
                        break;

                    case CardinalDirections.South:
                    case CardinalDirections.North:
                        result.DataLo = 4;
                        break;

                    default:
                        result.DataLo = 2;
                        break;
                }
            }

            return result;
        }

        public override string GetName(byte metadata = 0)
        {
            // Clamping makes pillar metadata 3 or 4, or any larger value, read the last name at
            // index 2.
            return QuartzNames[Mathf.Min(metadata, SubBlocksCount - 1)];
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateQuartzBlockBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override bool IsPlacedRelativePlayer()
        {
            return false;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _textures[0] = atlasResources.GetBlockTextureRect("quartz");
            _textures[1] = atlasResources.GetBlockTextureRect("quartz_chiseled");
            _textures[2] = atlasResources.GetBlockTextureRect("quartz_pillar");
        }

        public override void UpdateLocalization()
        {
            for (int i = 0; i < QuartzTypes.Length; i++)
            {
                QuartzNames[i] = LangResources.Get(QuartzTypes[i], "Blocks");
            }

        }
    }
}
