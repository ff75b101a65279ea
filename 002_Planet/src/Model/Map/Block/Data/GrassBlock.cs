/*
 * A plant block with three variants chosen by metadata: shrub (0), grass (1) and fern (2). Each
 * variant has its own texture, localized name and selection box. All variants share the biome
 * service's default grass colour. The name arrays are static, so one UpdateLocalization call fills
 * the names for every instance.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class GrassBlock : PlantBlock
    {
        /// <summary>
        /// Language keys in variant order; UpdateLocalization resolves them into GrassNames.
        /// </summary>
        public static string[] GrassTypes = new string[3]
        {
            LangResources.Blocks.Shrub,
            LangResources.Blocks.TallGrass,
            LangResources.Blocks.Fern
        };

        /// <summary>
        /// Entries stay null until UpdateLocalization runs, so GetName returns null before that.
        /// </summary>
        public static string[] GrassNames = new string[GrassTypes.Length];

        public override int SubBlocksCount
        {
            get { return GrassTypes.Length; }
        }

        public GrassBlock(byte id, BlockMaterial material, IBiomeColorService biomeColorService) : base(id, material)
        {
            _biomeColorService = biomeColorService;
        }

        public override Color GetColor(byte metadata)
        {
            return _biomeColorService.GetDefaultGrassColor();
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // Metadata of 3 or more falls back to the first texture.
            if (_textures.Length > metadata) return _textures[metadata];

            return _textures[0];
        }

        public override string GetName(byte metadata = 0)
        {
            // Metadata outside the three variants falls back to the first name.
            if (GrassTypes.Length > metadata) return GrassNames[metadata];

            return GrassNames[0];
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var bb = new Bounds();
            Vector3 start;
            Vector3 end;
            // Grass uses a full-width box half a block high. Fern spans 0.1 to 0.9 and is 0.8
            // high. The shrub and any other value span 0.125 to 0.875 and are 0.85 high.
            switch (metadata)
            {
                case (byte) GrassMetadata.Grass:
                    start = Vector3.zero;
                    end = new Vector3(1f, 0.5f, 1f);
                    break;
                case (byte) GrassMetadata.Fern:
                    start = new Vector3(0.1f, 0f, 0.1f);
                    end = new Vector3(0.9f, 0.8f, 0.9f);
                    break;
                default:
                    start = new Vector3(0.125f, 0f, 0.125f);
                    end = new Vector3(0.875f, 0.85f, 0.875f);
                    break;
            }

            bb.SetMinMax(start + position, end + position);
            return bb;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateGrassBuilder();
        }

        public override bool IsValidMetadata(short metadata)
        {
            // Accepts 1 and 2, and rejects 0 as well as any value from 3 up.
            return metadata != (byte) GrassMetadata.Shrub && metadata < SubBlocksCount;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // TextureNames are in the same order as GrassMetadata, so index 0 is the shrub
            // texture.
            for (var i = 0; i < TextureNames.Length; i++)
            {
                _textures[i] = atlasResources.GetBlockTextureRect(TextureNames[i]);
            }
        }

        public override void UpdateLocalization()
        {
            // Each key is looked up in the "Blocks" section.
            for (var i = 0; i < GrassTypes.Length; i++) GrassNames[i] = LangResources.Get(GrassTypes[i], "Blocks");
        }

        public enum GrassMetadata
        {
            Shrub = 0,
            Grass = 1,
            Fern = 2
        }

        private static readonly string[] TextureNames =
        {
            "deadbush",
            "grass",
            "fern",
        };

        private readonly Rect[] _textures = new Rect[3];
        private readonly IBiomeColorService _biomeColorService;
    }
}
