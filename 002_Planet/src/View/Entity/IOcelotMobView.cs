namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of ocelot views
    /// </summary>
    public interface IOcelotMobView : ITamableMobEntityView
    {
    }
}
