namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of mob views that hold an item in hand
    /// </summary>
    public interface IArmedMobEntityView : IMobEntityView
    {
    }
}
