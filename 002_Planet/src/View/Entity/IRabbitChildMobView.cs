namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of baby rabbit views
    /// </summary>
    public interface IRabbitChildMobView : IRabbitMobView
    {
    }
}
