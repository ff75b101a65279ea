namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of pig views
    /// </summary>
    public interface IPigMobView : IBreedableMobEntityView
    {
    }
}
