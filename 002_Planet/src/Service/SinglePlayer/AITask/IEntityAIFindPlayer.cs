/*
 * Declares a nearest-target variant whose extra Initialize takes an IEnderman instead of a generic
 * IMob and target Type.
 */
using Planet.Model.Singleplayer.Entity.Mobs;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIFindPlayer : IEntityAINearestAttackableTarget
    {
        IEntityAIBase Initialize(IEnderman enderman, float distance, int chance, bool shouldCheckSight);
    }
}
