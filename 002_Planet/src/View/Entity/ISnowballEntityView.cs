namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of snowball views
    /// </summary>
    public interface ISnowballEntityView : IThrowableEntityView
    {
    }
}
