namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds the stem of a melon or pumpkin plant.
    /// </summary>
    public interface IStemBuilder : IBlockBuilder
    {
    }
}
