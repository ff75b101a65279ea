/*
 * Declares a task bound to an IEnderman through Initialize.
 */
using Planet.Model.Singleplayer.Entity.Mobs;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIPlaceBlock : IEntityAIBase
    {
        IEntityAIBase Initialize(IEnderman mob);
    }
}
