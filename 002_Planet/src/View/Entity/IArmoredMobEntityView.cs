namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of armed mob views that also wear armour and head items
    /// </summary>
    public interface IArmoredMobEntityView : IArmedMobEntityView
    {
    }
}
