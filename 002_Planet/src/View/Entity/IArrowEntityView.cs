namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of arrow views
    /// </summary>
    public interface IArrowEntityView : IProjectileEntityView
    {
    }
}
