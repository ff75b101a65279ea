/*
 * Creates AI tasks and sight checkers for mobs by resolving each interface from the Zenject
 * container, which fills in constructor dependencies such as the player holder, physics service or
 * position generator. Each returned object still needs its Initialize call with the mob before a
 * scheduler uses it, because tasks such as EntityAITempt and EntityAIWander read Mob and per-mob
 * fields set there. Whether a call yields a new object or a shared one depends on the container
 * bindings.
 */
using Planet.Service.Singleplayer.AITask;
using Zenject;

namespace Planet.Service.Singleplayer.AITask
{
    public class MobAITaskFactory : IMobAITaskFactory
    {
        /// <summary>
        /// The container builds every object this factory returns, and its bindings decide the
        /// concrete class behind each interface.
        /// </summary>
        private readonly DiContainer _kernel;

        public MobAITaskFactory(DiContainer kernel)
        {
            // Kept only for Resolve calls. The factory holds no other state and no per-mob data.
            _kernel = kernel;
        }

        /// <summary>
        /// Each Create method returns whatever the container has bound to the named interface.
        /// Zenject's Resolve throws when no binding matches or when several match.
        /// </summary>
        public IBlazeAIFireballAttack CreateBlazeAIFireballAttack()
        {
            return _kernel.Resolve<IBlazeAIFireballAttack>();
        }

        public IEntityAIArrowAttack CreateEntityAIArrowAttack()
        {
            return _kernel.Resolve<IEntityAIArrowAttack>();
        }

        public IEntityAIAttackOnCollide CreateEntityAIAttackOnCollide()
        {
            return _kernel.Resolve<IEntityAIAttackOnCollide>();
        }

        public IEntityAIAvoidEntity CreateEntityAIAvoidEntity()
        {
            return _kernel.Resolve<IEntityAIAvoidEntity>();
        }

        public IEntityAIBeg CreateEntityAIBeg()
        {
            return _kernel.Resolve<IEntityAIBeg>();
        }

        public IEntityAIBreakDoor CreateEntityAIBreakDoor()
        {
            return _kernel.Resolve<IEntityAIBreakDoor>();
        }

        public IEntityAICreeperExplosion CreateEntityAICreeperExplosion()
        {
            return _kernel.Resolve<IEntityAICreeperExplosion>();
        }

        public IEntityAIDoorInteract CreateEntityAIDoorInteract()
        {
            return _kernel.Resolve<IEntityAIDoorInteract>();
        }

        public IEntityAIEatGrass CreateEntityAIEatGrass()
        {
            return _kernel.Resolve<IEntityAIEatGrass>();
        }

        public IEntityAIFindPlayer CreateEntityAIFindPlayer()
        {
            return _kernel.Resolve<IEntityAIFindPlayer>();
        }

        public IEntityAIFleeSun CreateEntityAIFleeSun()
        {
            return _kernel.Resolve<IEntityAIFleeSun>();
        }

        public IEntityAIFollowOwner CreateEntityAIFollowOwner()
        {
            return _kernel.Resolve<IEntityAIFollowOwner>();
        }

        public IEntityAIFollowParent CreateEntityAIFollowParent()
        {
            return _kernel.Resolve<IEntityAIFollowParent>();
        }

        public IEntityAIHideInStone CreateEntityAIHideInStone()
        {
            return _kernel.Resolve<IEntityAIHideInStone>();
        }

        public IEntityAIHop CreateEntityAIHop()
        {
            return _kernel.Resolve<IEntityAIHop>();
        }

        public IEntityAIHurtByAggressor CreateEntityAIHurtByAggressor()
        {
            return _kernel.Resolve<IEntityAIHurtByAggressor>();
        }

        public IEntityAIHurtByTarget CreateEntityAIHurtByTarget()
        {
            return _kernel.Resolve<IEntityAIHurtByTarget>();
        }

        public IEntityAILeapAtTarget CreateEntityAILeapAtTarget()
        {
            return _kernel.Resolve<IEntityAILeapAtTarget>();
        }

        public IEntityAILookIdle CreateEntityAILookIdle()
        {
            return _kernel.Resolve<IEntityAILookIdle>();
        }

        public IEntityAIMate CreateEntityAIMate()
        {
            return _kernel.Resolve<IEntityAIMate>();
        }

        public IEntityAIMoveTowardsRestriction CreateEntityAIMoveTowardsRestriction()
        {
            return _kernel.Resolve<IEntityAIMoveTowardsRestriction>();
        }

        public IEntityAIMoveTowardsTarget CreateEntityAIMoveTowardsTarget()
        {
            return _kernel.Resolve<IEntityAIMoveTowardsTarget>();
        }

        public IEntityAINearestAttackableTarget CreateEntityAINearestAttackableTarget()
        {
            return _kernel.Resolve<IEntityAINearestAttackableTarget>();
        }

        public IEntityAINearestAttackableTargetByLightLevel CreateEntityAINearestAttackableTargetByLightLevel()
        {
            return _kernel.Resolve<IEntityAINearestAttackableTargetByLightLevel>();
        }

        public IEntityAIOcelotSit CreateEntityAIOcelotSit()
        {
            return _kernel.Resolve<IEntityAIOcelotSit>();
        }

        public IEntityAIOwnerHurtByTarget CreateEntityAIOwnerHurtByTarget()
        {
            return _kernel.Resolve<IEntityAIOwnerHurtByTarget>();
        }

        public IEntityAIOwnerHurtTarget CreateEntityAIOwnerHurtTarget()
        {
            return _kernel.Resolve<IEntityAIOwnerHurtTarget>();
        }

        public IEntityAIPanic CreateEntityAIPanic()
        {
            return _kernel.Resolve<IEntityAIPanic>();
        }

        public IEntityAIRaidFarm CreateEntityAIRaidFarm()
        {
            return _kernel.Resolve<IEntityAIRaidFarm>();
        }

        public IEntityAIRandomFace CreateEntityAIRandomFace()
        {
            return _kernel.Resolve<IEntityAIRandomFace>();
        }

        public IEntityAIRestrictSun CreateEntityAIRestrictSun()
        {
            return _kernel.Resolve<IEntityAIRestrictSun>();
        }

        public IEntityAISit CreateEntityAISit()
        {
            return _kernel.Resolve<IEntityAISit>();
        }

        public IEntityAISlimeFloat CreateEntityAISlimeFloat()
        {
            return _kernel.Resolve<IEntityAISlimeFloat>();
        }

        public IEntityAISummonSilverfish CreateEntityAISummonSilverfish()
        {
            return _kernel.Resolve<IEntityAISummonSilverfish>();
        }

        public IEntityAISwimming CreateEntityAISwimming()
        {
            return _kernel.Resolve<IEntityAISwimming>();
        }

        public IEntityAITakeBlock CreateEntityAITakeBlock()
        {
            return _kernel.Resolve<IEntityAITakeBlock>();
        }

        /// <summary>
        /// Resolved with the player holder, physics service and collision service that its
        /// constructor asks for. Initialize must then receive a mob that implements IZombiePigman.
        /// </summary>
        public IEntityAITargetAggressor CreateEntityAITargetAggressor()
        {
            return _kernel.Resolve<IEntityAITargetAggressor>();
        }

        /// <summary>
        /// The resulting task needs Initialize with a predicate and a tameable mob. Its inherited
        /// constructor dependencies come from the container.
        /// </summary>
        public IEntityAITargetNonTamed CreateEntityAITargetNonTamed()
        {
            return _kernel.Resolve<IEntityAITargetNonTamed>();
        }

        /// <summary>
        /// Its constructor reads the player from the holder once, so the task follows whichever
        /// player the holder had when it was resolved.
        /// </summary>
        public IEntityAITempt CreateEntityAITempt()
        {
            return _kernel.Resolve<IEntityAITempt>();
        }

        /// <summary>
        /// Gets its IRandomPositionGenerator from the container and has mutex bit 1 set on
        /// construction. Initialize sets the chance to 120 by default.
        /// </summary>
        public IEntityAIWander CreateEntityAIWander()
        {
            return _kernel.Resolve<IEntityAIWander>();
        }

        /// <summary>
        /// Its mutex bit 2 is set only by the typed Initialize, which also chooses the watched type
        /// and distance.
        /// </summary>
        public IEntityAIWatchClosest CreateEntityAIWatchClosest()
        {
            return _kernel.Resolve<IEntityAIWatchClosest>();
        }

        /// <summary>
        /// Not a scheduler task but a sight checker. It needs Initialize with its mob before CanSee
        /// is called, and its seen and unseen caches persist until ClearSensingCache.
        /// </summary>
        public IEntitySenses CreateEntitySenses()
        {
            return _kernel.Resolve<IEntitySenses>();
        }

        public IGhastAIFireballAttack CreateGhastAIFireballAttack()
        {
            // The resulting task casts its mob to IGhast in Initialize and starts only while the
            // mob's AttackTarget is non-null.
            return _kernel.Resolve<IGhastAIFireballAttack>();
        }

        public IGhastAILookAround CreateGhastAILookAround()
        {
            // Comes with mutex bit 2 set by its constructor and needs no settings beyond the mob.
            return _kernel.Resolve<IGhastAILookAround>();
        }

        public IGhastAIRandomFly CreateGhastAIRandomFly()
        {
            // Comes with mutex bit 1 set by its constructor and runs one move per start.
            return _kernel.Resolve<IGhastAIRandomFly>();
        }

        public IEntityAIPlaceBlock CreatEntityAIPlaceBlock()
        {
            return _kernel.Resolve<IEntityAIPlaceBlock>();
        }

        public ISlimeAIAttack CreateSlimeAIAttack()
        {
            return _kernel.Resolve<ISlimeAIAttack>();
        }

        public IWitchAIPotionsAttack CreateWitchAIPotionsAttack()
        {
            return _kernel.Resolve<IWitchAIPotionsAttack>();
        }

        public IWitchAIStatusEffects CreateWitchAIStatusEffects()
        {
            return _kernel.Resolve<IWitchAIStatusEffects>();
        }
    }
}
