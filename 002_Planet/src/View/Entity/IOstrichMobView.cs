namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of ostrich views
    /// </summary>
    public interface IOstrichMobView : IBreedableMobEntityView
    {
    }
}
