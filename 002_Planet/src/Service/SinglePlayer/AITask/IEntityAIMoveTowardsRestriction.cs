/*
 * Declares a movement task configured with a mob and a float speed.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIMoveTowardsRestriction : IEntityAIBase
    {
        IEntityAIBase Initialize(IMob mob, float speed);
    }
}
