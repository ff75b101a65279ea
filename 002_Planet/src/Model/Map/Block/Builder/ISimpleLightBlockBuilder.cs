namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds full cubes lit by their own light only, as glass is.
    /// </summary>
    public interface ISimpleLightBlockBuilder : IBlockBuilder
    {
    }
}
