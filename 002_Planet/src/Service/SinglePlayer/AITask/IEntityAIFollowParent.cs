/*
 * Declares a task for an IAgeableEntity; its Initialize returns IEntityAIFollowParent, not the
 * base type.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIFollowParent : IEntityAIBase
    {
        IEntityAIFollowParent Initialize(IAgeableEntity animalEntity);
    }
}
