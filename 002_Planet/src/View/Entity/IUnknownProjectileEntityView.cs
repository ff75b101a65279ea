namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of views of projectiles this client doesn't know
    /// </summary>
    public interface IUnknownProjectileEntityView : IThrowableEntityView
    {
    }
}
