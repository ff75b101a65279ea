namespace Planet.View.Entity.Mobs
{
    /// <summary>
    /// Provides API of calf views
    /// </summary>
    public interface ICalfMobView : ICowMobView
    {
    }
}
