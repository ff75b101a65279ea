namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of fireball views
    /// </summary>
    public interface IFireballEntityView : IThrowableEntityView
    {
    }
}
