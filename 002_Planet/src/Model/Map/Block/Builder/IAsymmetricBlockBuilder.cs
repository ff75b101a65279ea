namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds blocks whose shape is turned and shifted by their metadata.
    /// </summary>
    public interface IAsymmetricBlockBuilder : IBlockBuilder
    {
    }
}
