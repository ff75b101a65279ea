namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of baby ostrich views
    /// </summary>
    public interface IOstrichBabyMobView : IOstrichMobView
    {
    }
}
