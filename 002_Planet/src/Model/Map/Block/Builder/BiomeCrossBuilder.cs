using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds tall grass, ferns and double plants as crossing quads, tinted with the grass colour
    /// of their biome where the block's own colour for the metadata is not white (a flower of a
    /// double plant keeps its colours).
    /// </summary>
    public class BiomeCrossBuilder : CrossBuilder
    {
        private readonly IBiomeColorService _biomeColorService;

        public BiomeCrossBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options, IBiomeColorService biomeColorService)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
            _biomeColorService = biomeColorService;
        }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            if (rgb == -1 && block.GetColor(blockData.Metadata) != Color.white)
                rgb = _biomeColorService.GetGrassColor(Map, worldPos, -1);
            return base.Build(localPos, worldPos, mesh, onlyLight, blockData, block, rgb);
        }
    }
}
