namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of thrown egg views
    /// </summary>
    public interface IEggEntityView : IThrowableEntityView
    {
    }
}
