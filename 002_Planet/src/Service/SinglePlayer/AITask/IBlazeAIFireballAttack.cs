/*
 * Declares an AI task bound to an IBlaze; its Initialize hands the task back as IEntityAIBase.
 */
using Planet.Model.Singleplayer.Entity.Mobs;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IBlazeAIFireballAttack : IEntityAIBase
    {
        IEntityAIBase Initialize(IBlaze blaze);
    }
}
