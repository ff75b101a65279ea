using Planet.Controller;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Makes the builder each block kind asks for in its InitBuilder; each call gives a new
    /// builder, which the block keeps, except the portal builder, which is shared. Shaped blocks
    /// without a builder of their own are built from their boxes (ShapeBuilder); plain
    /// axis-oriented blocks (logs, quartz, hay) as cubes.
    /// </summary>
    public class BlockBuilderFactory : IBlockBuilderFactory
    {
        private readonly IAtlasResources _atlasResources;
        private readonly IBiomeColorService _biomeColorService;
        private readonly ILightCalculationService _lightCalcService;
        private readonly IMeshDataFactory _meshDataFactory;
        private readonly IOptions _options;
        private readonly IPortalBuilder _portalBuilder;
        private readonly IThreadController _threadController;

        /// <summary>
        /// The portal builder passed in is stored and later handed out unchanged, never copied or
        /// wrapped.
        /// </summary>
        public BlockBuilderFactory(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options, IBiomeColorService biomeColorService,
            IThreadController threadController, IPortalBuilder portalBuilder)
        {
            _atlasResources = atlasResources;
            _lightCalcService = lightCalcService;
            _meshDataFactory = meshDataFactory;
            _options = options;
            _biomeColorService = biomeColorService;
            _threadController = threadController;
            _portalBuilder = portalBuilder;
        }

        public IBlockBuilder CreateAnvilBuilder() => new AnvilBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateAsymmetricBuilder() => new AsymmetricBlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateBeaconBlockBuilder() => new BeaconBlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateBedBuilder() => new BedBlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateBrewingStandBlockBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateButtonBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateCactusBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateCakeBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateCauldronBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateCobbleStoneWallBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateColoredBlockBuilder() => new ColoredBlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateColoredCrossPaneBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateCrossBuilder() => new CrossBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateCrossPaneBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateDirectionalBlockBuilder() => new DirectionalBlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        /// <summary>
        /// Differs from CreateLeavesBuilder only in the last argument, false here and true there.
        /// </summary>
        public IBlockBuilder CreateDirtWithGrassBuilder() =>
            new BiomeColorBlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, _biomeColorService, false);

        public IBlockBuilder CreateDoorBlockBuilder() => CreateShapeBuilder();

        /// <summary>
        /// Double plants and grass both get a BiomeCrossBuilder, one new instance per call.
        /// </summary>
        public IBlockBuilder CreateDoublePlantsBuilder() =>
            new BiomeCrossBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, _biomeColorService);

        public IBlockBuilder CreateFenceBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateFenceGateBuilder() => CreateShapeBuilder();

        /// <summary>
        /// Fire uses the same two-quad cross as plants, but gets its own instance, separate from
        /// the grass and double-plant builders.
        /// </summary>
        public IBlockBuilder CreateFireBuilder() => new CrossBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateFlowerPotBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateFlowingBuilder() => new FlowingBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateGrassBuilder() =>
            new BiomeCrossBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, _biomeColorService);

        public IBlockBuilder CreateGridBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateHayBaleBlockBuilder() => CreateSimpleBlockBuilder();

        public IBlockBuilder CreateLeavesBuilder() =>
            new BiomeColorBlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, _biomeColorService, true);

        public IBlockBuilder CreateLeverBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateLilyPadBuilder() =>
            new LilyPadBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, _biomeColorService);

        public IBlockBuilder CreateLogBlockBuilder() => CreateSimpleBlockBuilder();

        /// <summary>
        /// The one portal builder the map controller also holds, so both see the active portal.
        /// </summary>
        public IBlockBuilder CreatePortalBuilder() => _portalBuilder;

        public IBlockBuilder CreatePressurePlateBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateQuartzBlockBuilder() => CreateSimpleBlockBuilder();

        public IBlockBuilder CreateRedstoneWireBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateSimpleBlockBuilder() => new BlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public ISimpleLightBlockBuilder CreateSimpleLightBlockBuilder() =>
            new SimpleLightBlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        /// <summary>
        /// The ISimpleLightBlockBuilder is handed out as a plain IBlockBuilder. Callers that need
        /// the narrower type call CreateSimpleLightBlockBuilder instead.
        /// </summary>
        public IBlockBuilder CreateSlimeBlockBuilder() => CreateSimpleLightBlockBuilder();

        public IBlockBuilder CreateSnowPlateBuilder() => CreateShapeBuilder();

        /// <summary>
        /// The extra true is the only difference from CreateColoredBlockBuilder, which leaves that
        /// argument at its default.
        /// </summary>
        public IBlockBuilder CreateStainedGlassBlockBuilder() =>
            new ColoredBlockBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, true);

        public IBlockBuilder CreateStairsBlockBuilder() => new StairsBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        /// <summary>
        /// Only the two sign builders get the thread controller; no other builder here is given
        /// one.
        /// </summary>
        public IBlockBuilder CreateStandingSignBuilder() =>
            new StandingSignBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, _threadController);

        public IBlockBuilder CreateStemBuilder() =>
            new StemBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, _biomeColorService);

        public IBlockBuilder CreateTorchBuilder() => new TorchBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateTrapBlockBuilder() => new TrapDoorBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);

        public IBlockBuilder CreateTripwireBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateTripwireHookBuilder() => CreateShapeBuilder();

        public IBlockBuilder CreateVinesBuilder() =>
            new VinesBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, _biomeColorService);

        public IBlockBuilder CreateWallSignBuilder() =>
            new WallSignBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options, _threadController);

        /// <summary>
        /// Every shape-built kind above comes through here. Each call still makes a separate
        /// ShapeBuilder, so blocks never share one instance.
        /// </summary>
        private IBlockBuilder CreateShapeBuilder() => new ShapeBuilder(_atlasResources, _lightCalcService, _meshDataFactory, _options);
    }
}
