/*
 * Declares a task for an IAgeableEntity, configured with a scaredByPlayer flag.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAITempt : IEntityAIBase
    {
        IEntityAIBase Initialize(IAgeableEntity mob, bool scaredByPlayer);
    }
}
