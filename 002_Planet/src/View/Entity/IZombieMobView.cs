namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of zombie views
    /// </summary>
    public interface IZombieMobView : IArmoredMobEntityView
    {
    }
}
