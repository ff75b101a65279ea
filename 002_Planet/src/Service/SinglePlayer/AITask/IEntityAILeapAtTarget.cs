/*
 * Declares a task configured with a mob and a float leap motion value.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAILeapAtTarget : IEntityAIBase
    {
        IEntityAIBase Initialize(IMob mob, float leapMotion);
    }
}
