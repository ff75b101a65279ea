namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds stairs as a slab plus a step.
    /// </summary>
    public interface IStairsBuilder : IBlockBuilder
    {
    }
}
