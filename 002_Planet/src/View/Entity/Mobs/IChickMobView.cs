namespace Planet.View.Entity.Mobs
{
    /// <summary>
    /// Provides API of chick views
    /// </summary>
    public interface IChickMobView : IChickenMobView
    {
    }
}
