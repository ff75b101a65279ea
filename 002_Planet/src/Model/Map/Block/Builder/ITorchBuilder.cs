namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a torch, upright or leaning on a wall.
    /// </summary>
    public interface ITorchBuilder : IBlockBuilder
    {
    }
}
