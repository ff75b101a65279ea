namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of piglet views
    /// </summary>
    public interface IPigletMobView : IPigMobView
    {
    }
}
