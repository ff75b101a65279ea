namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a sign on a post together with its text.
    /// </summary>
    public interface IStandingSignBuilder : IBlockBuilder
    {
    }
}
