namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of baby zombie pigman views
    /// </summary>
    public interface IZombiePigmanBabyMobView : IArmoredMobEntityView
    {
    }
}
