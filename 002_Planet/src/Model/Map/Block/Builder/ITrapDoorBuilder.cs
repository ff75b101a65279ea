namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a trap door, open or shut.
    /// </summary>
    public interface ITrapDoorBuilder : IBlockBuilder
    {
    }
}
