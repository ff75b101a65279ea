namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds an anvil from its stacked boxes, turned to its direction.
    /// </summary>
    public interface IAnvilBuilder : IBlockBuilder
    {
    }
}
