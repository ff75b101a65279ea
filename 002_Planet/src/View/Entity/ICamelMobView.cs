namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of camel views
    /// </summary>
    public interface ICamelMobView : IBreedableMobEntityView
    {
    }
}
