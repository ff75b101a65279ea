using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a lily pad as an asymmetric block (its pad turned by its metadata) tinted with the
    /// foliage colour of its biome.
    /// </summary>
    public class LilyPadBuilder : AsymmetricBlockBuilder
    {
        private readonly IBiomeColorService _biomeColorService;

        public LilyPadBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options, IBiomeColorService biomeColorService)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
            _biomeColorService = biomeColorService;
        }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            if (rgb == -1)
                rgb = BlockColors.PackColor(_biomeColorService.GetFoliageColor(Map, worldPos));
            return base.Build(localPos, worldPos, mesh, onlyLight, blockData, block, rgb);
        }
    }
}
