/*
 * Builds every mob AI task plus the sight helper, with one parameterless Create method per
 * interface. Because no Create method takes arguments, the mob and its settings reach a task only
 * through that task's own Initialize overloads. A caller creates a task, configures it, and can
 * then pass it to IEntityAITasks.AddTask along with a priority, since each Initialize shown
 * returns IEntityAIBase or a subtype of it.
 */
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IMobAITaskFactory
    {
        /// <summary>
        /// Each method returns the specific interface, so the caller keeps the typed Initialize
        /// overloads, such as the IBlaze one here, before the result is used as IEntityAIBase.
        /// </summary>
        IBlazeAIFireballAttack CreateBlazeAIFireballAttack();
        IEntityAIArrowAttack CreateEntityAIArrowAttack();
        IEntityAIAttackOnCollide CreateEntityAIAttackOnCollide();
        IEntityAIAvoidEntity CreateEntityAIAvoidEntity();
        IEntityAIBeg CreateEntityAIBeg();
        IEntityAIBreakDoor CreateEntityAIBreakDoor();
        IEntityAICreeperExplosion CreateEntityAICreeperExplosion();
        IEntityAIDoorInteract CreateEntityAIDoorInteract();
        IEntityAIEatGrass CreateEntityAIEatGrass();
        IEntityAIFindPlayer CreateEntityAIFindPlayer();
        IEntityAIFleeSun CreateEntityAIFleeSun();
        IEntityAIFollowOwner CreateEntityAIFollowOwner();
        IEntityAIFollowParent CreateEntityAIFollowParent();
        IEntityAIHideInStone CreateEntityAIHideInStone();
        IEntityAIHop CreateEntityAIHop();
        IEntityAIHurtByAggressor CreateEntityAIHurtByAggressor();
        IEntityAIHurtByTarget CreateEntityAIHurtByTarget();
        IEntityAILeapAtTarget CreateEntityAILeapAtTarget();
        IEntityAILookIdle CreateEntityAILookIdle();
        IEntityAIMate CreateEntityAIMate();
        IEntityAIMoveTowardsRestriction CreateEntityAIMoveTowardsRestriction();
        IEntityAIMoveTowardsTarget CreateEntityAIMoveTowardsTarget();
        IEntityAINearestAttackableTarget CreateEntityAINearestAttackableTarget();
        IEntityAINearestAttackableTargetByLightLevel CreateEntityAINearestAttackableTargetByLightLevel();
        IEntityAIOcelotSit CreateEntityAIOcelotSit();
        IEntityAIOwnerHurtByTarget CreateEntityAIOwnerHurtByTarget();
        IEntityAIOwnerHurtTarget CreateEntityAIOwnerHurtTarget();
        IEntityAIPanic CreateEntityAIPanic();
        IEntityAIRaidFarm CreateEntityAIRaidFarm();
        IEntityAIRandomFace CreateEntityAIRandomFace();
        IEntityAIRestrictSun CreateEntityAIRestrictSun();
        IEntityAISit CreateEntityAISit();
        IEntityAISlimeFloat CreateEntityAISlimeFloat();
        IEntityAISummonSilverfish CreateEntityAISummonSilverfish();
        IEntityAISwimming CreateEntityAISwimming();
        IEntityAITakeBlock CreateEntityAITakeBlock();
        IEntityAITargetAggressor CreateEntityAITargetAggressor();
        IEntityAITargetNonTamed CreateEntityAITargetNonTamed();
        IEntityAITempt CreateEntityAITempt();
        /// <summary>
        /// The wander task's Initialize defaults chance to 120, so a caller may pass only the mob.
        /// </summary>
        IEntityAIWander CreateEntityAIWander();
        IEntityAIWatchClosest CreateEntityAIWatchClosest();
        /// <summary>
        /// Unlike the others, the senses helper is not an IEntityAIBase; it is bound through
        /// IEntitySenses.Initialize(IMob), which returns IEntitySenses.
        /// </summary>
        IEntitySenses CreateEntitySenses();
        IGhastAIFireballAttack CreateGhastAIFireballAttack();
        IGhastAILookAround CreateGhastAILookAround();
        IGhastAIRandomFly CreateGhastAIRandomFly();
        IEntityAIPlaceBlock CreatEntityAIPlaceBlock();
        ISlimeAIAttack CreateSlimeAIAttack();
        IWitchAIPotionsAttack CreateWitchAIPotionsAttack();
        IWitchAIStatusEffects CreateWitchAIStatusEffects();
    }
}
