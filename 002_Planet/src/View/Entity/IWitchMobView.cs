namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of witch views
    /// </summary>
    public interface IWitchMobView : IArmedMobEntityView
    {
    }
}
