namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of lightning bolt views
    /// </summary>
    public interface ILightningEntityView : IMapEntityView
    {
    }
}
