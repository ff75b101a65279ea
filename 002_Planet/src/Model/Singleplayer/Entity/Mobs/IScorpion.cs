namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A scorpion; it behaves as a spider does.
    /// </summary>
    public interface IScorpion : ISpider
    {
    }
}
