/*
 * Ageable sheep contract whose sheared state can be read and written.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface ISheep : IAgeableEntity
    {
        bool IsSheared { get; set; }
    }
}
