namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of rabbit views
    /// </summary>
    public interface IRabbitMobView : IBreedableMobEntityView
    {
    }
}
