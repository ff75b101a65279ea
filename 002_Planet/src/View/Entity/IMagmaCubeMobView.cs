namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of magma cube views
    /// </summary>
    public interface IMagmaCubeMobView : ISlimeMobView
    {
    }
}
