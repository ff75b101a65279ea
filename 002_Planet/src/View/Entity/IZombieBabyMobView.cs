namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of baby zombie views
    /// </summary>
    public interface IZombieBabyMobView : IZombieMobView
    {
    }
}
