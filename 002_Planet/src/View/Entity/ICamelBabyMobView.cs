namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of baby camel views
    /// </summary>
    public interface ICamelBabyMobView : ICamelMobView
    {
    }
}
