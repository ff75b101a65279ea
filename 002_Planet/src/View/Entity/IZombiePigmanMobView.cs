namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of zombie pigman views
    /// </summary>
    public interface IZombiePigmanMobView : IArmoredMobEntityView
    {
    }
}
