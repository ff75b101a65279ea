namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API of scorpion views
    /// </summary>
    public interface IScorpionMobView : IMobEntityView
    {
    }
}
