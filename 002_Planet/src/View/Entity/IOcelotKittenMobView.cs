namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of ocelot kitten views
    /// </summary>
    public interface IOcelotKittenMobView : IOcelotMobView
    {
    }
}
