namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of wolfling views
    /// </summary>
    public interface IWolflingMobView : IWolfMobView
    {
    }
}
