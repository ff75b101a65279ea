namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A wolf that can be tamed.
    /// </summary>
    public interface IWolf : ITameableEntity
    {
    }
}
