/*
 * Declares a task bound to an IEnderman, with the same Initialize shape as the place-block task.
 */
using Planet.Model.Singleplayer.Entity.Mobs;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAITakeBlock : IEntityAIBase
    {
        IEntityAIBase Initialize(IEnderman mob);
    }
}
