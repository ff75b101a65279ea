namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of enderman views
    /// </summary>
    public interface IEndermanMobView : IMobEntityView
    {
    }
}
