/*
 * Declares a task configured with a mob and a survival flag; SetSummonDelay is a separate entry
 * point.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAISummonSilverfish : IEntityAIBase
    {
        IEntityAIBase Initialize(IMob mob, bool isSurvival);
        void SetSummonDelay();
    }
}
