namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds the two halves of a bed.
    /// </summary>
    public interface IBedBlockBuilder : IBlockBuilder
    {
    }
}
