/*
 * Declares a task configured through Initialize with a mob and a float distance.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIBeg : IEntityAIBase
    {
        IEntityAIBase Initialize(IMob mob, float dist);
    }
}
