namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of goat views
    /// </summary>
    public interface IGoatMobView : IBreedableMobEntityView
    {
    }
}
