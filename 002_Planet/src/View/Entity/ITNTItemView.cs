namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of primed TNT views
    /// </summary>
    public interface ITNTItemView : IMapEntityView
    {
    }
}
