namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of falling block views
    /// </summary>
    public interface IFallingBlockEntityView : IMapEntityView
    {
    }
}
