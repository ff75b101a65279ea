namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A wild dog.
    /// </summary>
    public interface IDog : IMob
    {
    }
}
