namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a beacon: a glass shell around its base and core.
    /// </summary>
    public interface IBeaconBlockBuilder : IBlockBuilder
    {
    }
}
