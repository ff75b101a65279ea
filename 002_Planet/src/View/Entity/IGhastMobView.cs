namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of ghast views
    /// </summary>
    public interface IGhastMobView : IMobEntityView
    {
    }
}
