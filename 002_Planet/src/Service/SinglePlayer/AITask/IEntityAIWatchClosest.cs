/*
 * Declares a task set up with a mob, a class Type and a distance; Initialize returns
 * IEntityAIWatchClosest.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIWatchClosest : IEntityAIBase
    {
        IEntityAIWatchClosest Initialize(IMob mob, System.Type classType, float distance);
    }
}
