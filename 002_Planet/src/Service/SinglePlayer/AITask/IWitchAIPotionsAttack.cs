/*
 * Declares a ranged task bound to an IWitch, with a minimum attack time and an attack distance.
 */
using Planet.Model.Singleplayer.Entity.Mobs;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IWitchAIPotionsAttack : IEntityAIBase
    {
        IEntityAIBase Initialize(IWitch mob, int minRangedAttackTime, float attackDistance);
    }
}
