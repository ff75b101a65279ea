namespace Planet.View.Entity.Mobs
{
    /// <summary>
    /// Provides API of blaze views
    /// </summary>
    public interface IBlazeMobView : IMobEntityView
    {
    }
}
