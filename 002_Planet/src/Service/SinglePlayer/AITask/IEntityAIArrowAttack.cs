/*
 * Declares a ranged attack task set up from an IRangedAttackMob plus timing and distance values;
 * the two Initialize overloads differ only by an extra maximum attack time.
 */
namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIArrowAttack : IEntityAIBase
    {
        IEntityAIBase Initialize(IRangedAttackMob mob, int minRangedAttackTime, float attackDistance);
        IEntityAIBase Initialize(IRangedAttackMob mob, int minRangedAttackTime, int maxRangedAttackTime, float attackDistance);
    }
}
