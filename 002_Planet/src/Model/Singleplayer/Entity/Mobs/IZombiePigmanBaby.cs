namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A baby zombie pigman.
    /// </summary>
    public interface IZombiePigmanBaby : IZombiePigman
    {
    }
}
