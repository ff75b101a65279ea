namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of creeper views
    /// </summary>
    public interface ICreeperMobView : IMobEntityView
    {
    }
}
