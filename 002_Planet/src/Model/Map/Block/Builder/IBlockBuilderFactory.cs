/*
 * Hands out block builders, one parameterless method per kind of block shape or behaviour. Each
 * method returns a builder for that kind, and all but one return the shared IBlockBuilder
 * contract. That means callers see only the common Build, BuildSimple, GetMaterials and SetMap
 * surface unless they cast.
 */
namespace Planet.Model.Map.Block.Builder
{
    public interface IBlockBuilderFactory
    {
        IBlockBuilder CreateAnvilBuilder();
        IBlockBuilder CreateAsymmetricBuilder();
        IBlockBuilder CreateBeaconBlockBuilder();
        IBlockBuilder CreateBedBuilder();
        IBlockBuilder CreateBrewingStandBlockBuilder();
        IBlockBuilder CreateButtonBuilder();
        IBlockBuilder CreateCactusBuilder();
        IBlockBuilder CreateCakeBuilder();
        IBlockBuilder CreateCauldronBuilder();
        IBlockBuilder CreateCobbleStoneWallBuilder();
        /// <summary>
        /// Returns the base IBlockBuilder, so the SimpleLight flag of IColoredBlockBuilder is
        /// reachable only through a cast.
        /// </summary>
        IBlockBuilder CreateColoredBlockBuilder();
        IBlockBuilder CreateColoredCrossPaneBuilder();
        IBlockBuilder CreateCrossBuilder();
        IBlockBuilder CreateCrossPaneBuilder();
        IBlockBuilder CreateDirectionalBlockBuilder();
        IBlockBuilder CreateDirtWithGrassBuilder();
        IBlockBuilder CreateDoorBlockBuilder();
        IBlockBuilder CreateDoublePlantsBuilder();
        IBlockBuilder CreateFenceBuilder();
        IBlockBuilder CreateFenceGateBuilder();
        IBlockBuilder CreateFireBuilder();
        IBlockBuilder CreateFlowerPotBuilder();
        IBlockBuilder CreateFlowingBuilder();
        IBlockBuilder CreateGrassBuilder();
        IBlockBuilder CreateGridBuilder();
        IBlockBuilder CreateHayBaleBlockBuilder();
        IBlockBuilder CreateLeavesBuilder();
        IBlockBuilder CreateLeverBuilder();
        IBlockBuilder CreateLilyPadBuilder();
        IBlockBuilder CreateLogBlockBuilder();
        /// <summary>
        /// Also typed as plain IBlockBuilder. The portal-specific members of IPortalBuilder, such
        /// as ChunkletPosition and SetEnabled, need a cast to reach.
        /// </summary>
        IBlockBuilder CreatePortalBuilder();
        IBlockBuilder CreatePressurePlateBuilder();
        IBlockBuilder CreateQuartzBlockBuilder();
        IBlockBuilder CreateRedstoneWireBuilder();
        IBlockBuilder CreateSimpleBlockBuilder();
        /// <summary>
        /// This is the one factory method here whose return type is not IBlockBuilder.
        /// </summary>
        ISimpleLightBlockBuilder CreateSimpleLightBlockBuilder();
        IBlockBuilder CreateSlimeBlockBuilder();
        IBlockBuilder CreateSnowPlateBuilder();
        IBlockBuilder CreateStainedGlassBlockBuilder();
        IBlockBuilder CreateStairsBlockBuilder();
        IBlockBuilder CreateStandingSignBuilder();
        IBlockBuilder CreateStemBuilder();
        IBlockBuilder CreateTorchBuilder();
        IBlockBuilder CreateTrapBlockBuilder();
        IBlockBuilder CreateTripwireBuilder();
        IBlockBuilder CreateTripwireHookBuilder();
        IBlockBuilder CreateVinesBuilder();
        IBlockBuilder CreateWallSignBuilder();
    }
}
