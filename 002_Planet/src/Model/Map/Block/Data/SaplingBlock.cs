/*
 * A sapling plant with six named subtypes but textures for only the first four, plus a fallback
 * texture for the rest. The low three bits of metadata select the subtype, and IsValidMetadata
 * accepts only 0 to 3. Placement passes only when the base checks succeed and the block beneath
 * has one of three ids.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Enums;
    using JetBrains.Annotations;
    using Material;
    using Tools.Map;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// Model of digging block.
    /// </summary>
    public class SaplingBlock : PlantBlock
    {
        /// <summary>
        /// Six localization keys, indexed by metadata &amp; 7.
        /// </summary>
        [NotNull]
        private static readonly string[] BlockTypes =
        {
            LangResources.Blocks.SaplingOak,
            LangResources.Blocks.SaplingSpruce,
            LangResources.Blocks.SaplingBirch,
            LangResources.Blocks.SaplingJungle,
            LangResources.Blocks.AcaciaSapling,
            LangResources.Blocks.DarkOakSapling
        };
        [NotNull]
        private static readonly string[] BlockNames = new string[BlockTypes.Length];

        /// <summary>
        /// There are only five entries: four sapling textures and the fallback at
        /// MissingBlockTextureIndex.
        /// </summary>
        [NotNull]
        private static readonly string[] BlockTextures = 
        {
            "sapling_oak",
            "sapling_spruce",
            "sapling_birch",
            "sapling_jungle",
            "missing_block"
        };
        private const int MissingBlockTextureIndex = 4;
        [NotNull]
        private readonly Rect[] _textures = new Rect[BlockTextures.Length];

        public SaplingBlock(byte id, BlockMaterial material) : base(id, material)
        {
        }

        public override int SubBlocksCount
        {
            // This reports six subtypes, more than the four that have textures.
            get { return 6; }
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // The base checks run first, and the supporting-block test runs only if they pass.
            return base.CanBePlaced(side, hitPosition) && CanPlaceBlockOn(side, hitPosition);
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            if (!IsValidMetadata(metadata))
            {
                return _textures[MissingBlockTextureIndex];
            }
            // Bits above the low three are dropped, so metadata 8 shows subtype 0.
            return _textures[metadata & 7];
        }

        public override string GetName(byte metadata = 0)
        {
            // Subtypes 4 and 5 have names but no texture; only subtypes without a name are
            // marked missing.
            if ((metadata & 7) >= BlockNames.Length)
            {
                // Subtypes 6 and 7 get the raw fallback texture name as their display name.
                return BlockTextures[MissingBlockTextureIndex];
            }
            return BlockNames[metadata & 7];
        }

        public override bool IsValidMetadata(short metadata)
        {
            // Example: 5 & 7 = 5, which is above 3, so it is invalid and GetFace shows the
            // fallback texture.
            return (metadata & 7) <= 3;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (var i = 0; i < BlockTextures.Length; i++)
            {
                _textures[i] = atlasResources.GetBlockTextureRect(BlockTextures[i]);
            }
        }

        public override void UpdateLocalization()
        {
            for (var i = 0; i < BlockTypes.Length; i++)
            {
                // BlockNames is static, so this fills the names for every instance.
                BlockNames[i] = LangResources.Get(BlockTypes[i], "Blocks");
            }
        }

        private bool CanPlaceBlockOn(CardinalDirections side, Vector3i hitPosition)
        {
            // The checked block is the one under the cell the sapling would occupy. It must exist
            // and have id 2, 3 or 60.
            var @switch = hitPosition + (Vector3i) side + Vector3i.Down;
            var block = Map.GetBlock(@switch.X, @switch.Y, @switch.Z);
            return block != null && (block.Id == 2 || block.Id == 3 || block.Id == 60);
        }
    }
}
