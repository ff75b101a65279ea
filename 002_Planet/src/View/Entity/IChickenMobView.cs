namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of chicken views
    /// </summary>
    public interface IChickenMobView : IBreedableMobEntityView
    {
    }
}
