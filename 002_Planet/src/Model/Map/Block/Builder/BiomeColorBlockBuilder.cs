using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a block tinted with the colour of the biome it stands in: the grass block on its top
    /// only, leaves, vines and lily pads (foliage) on every face. The faces are the block's own
    /// quads.
    /// </summary>
    public class BiomeColorBlockBuilder : ColoredBlockBuilder
    {
        private readonly IBiomeColorService _biomeColorService;
        private readonly bool _foliage;

        /// <summary>
        /// foliage picks the foliage colour for every face; otherwise the grass colour tints the
        /// top face alone.
        /// </summary>
        public BiomeColorBlockBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options, IBiomeColorService biomeColorService, bool foliage)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
            _biomeColorService = biomeColorService;
            _foliage = foliage;
        }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            if (_foliage)
                return BuildTinted(localPos, worldPos, mesh, onlyLight, blockData, block,
                    _biomeColorService.GetFoliageColor(Map, worldPos));

            var faceMask = blockData.FacesMask;
            if (faceMask == 0)
                return false;
            if (faceMask == Block.Full)
                return true;

            var grass = (Color) _biomeColorService.GetGrassColor(Map, worldPos);
            for (var i = 0; i < Faces.Length; i++)
            {
                if ((faceMask & 1 << i) == 0)
                    continue;
                if (!onlyLight)
                    BuildFace(Faces[i], block, localPos, mesh, block.Vertices[i], blockData.Metadata);
                var color = Faces[i] == Planet.Enums.CubeFace.Top ? grass : Color.white;
                BuildFaceLight(block, Faces[i], worldPos, mesh, block.Vertices[i].Length, null, onlyLight, color);
            }

            return true;
        }
    }
}
