namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of goatling views
    /// </summary>
    public interface IGoatlingMobView : IGoatMobView
    {
    }
}
