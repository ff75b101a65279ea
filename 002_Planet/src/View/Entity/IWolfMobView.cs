namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of wolf views
    /// </summary>
    public interface IWolfMobView : ITamableMobEntityView
    {
    }
}
