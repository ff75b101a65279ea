/*
 * Declares a mob that attacks an entity at range; IEntityAIArrowAttack.Initialize takes this type.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer
{
    public interface IRangedAttackMob
    {
        void AttackEntityWithRangedAttack(ISingleplayerEntity livingEntity);
    }
}
