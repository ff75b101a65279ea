/*
 * Declares a task for an ITameableEntity, configured with a minimum and a maximum distance.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIFollowOwner : IEntityAIBase
    {
        IEntityAIBase Initialize(ITameableEntity entity, float minDist, float maxDist);
    }
}
