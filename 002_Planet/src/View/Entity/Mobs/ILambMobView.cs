namespace Planet.View.Entity.Mobs
{
    /// <summary>
    /// Provides API of lamb views
    /// </summary>
    public interface ILambMobView : ISheepMobView
    {
    }
}
