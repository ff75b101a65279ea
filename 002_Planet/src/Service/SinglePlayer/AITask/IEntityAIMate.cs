/*
 * Declares a task whose Initialize binds it to an IAgeableEntity.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIMate : IEntityAIBase
    {
        IEntityAIBase Initialize(IAgeableEntity animal);
    }
}
