namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of iron golem views
    /// </summary>
    public interface IIronGolemMobView : ITamableMobEntityView
    {
    }
}
