namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of cow views
    /// </summary>
    public interface ICowMobView : IBreedableMobEntityView
    {
    }
}
