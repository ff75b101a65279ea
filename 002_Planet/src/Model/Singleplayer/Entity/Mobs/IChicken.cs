/*
 * Ageable chicken contract exposing a settable TicksToSpawnEgg counter.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface IChicken : IAgeableEntity
    {
        int TicksToSpawnEgg { get; set; }
    }
}
