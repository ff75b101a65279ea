/*
 * Defines the iron golem, a large tameable mob that fights aggressive mobs but leaves creepers
 * alone. Initialize runs the base setup and sets speed. It keeps pathing out of water and binds
 * the tame component, tames it to the player currently held, then builds one of two AI layouts
 * depending on isSurvival. Only the survival layout adds target-selection tasks. Toggling stay
 * ties the golem to a home area around its current block, and fall and lava damage are ignored.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    using System;
    using System.Collections.Generic;
    using Enums;
    using Model.Entity;
    using Model.Map;
    using protocol;
    using Service.Singleplayer.AITask;
    using Service.Singleplayer.Components;
    using Service.Tools;
    using Tools.Map;
    using UnityEngine;
    using Zenjector;
    using Vector3 = UnityEngine.Vector3;

    public class IronGolem : TameableEntity, IIronGolem
    {
        /// <summary>
        /// Radius passed together with the current block position when the golem is set to stay.
        /// </summary>
        private const int HomeRadius = 19;
        protected override int BaseAttackDamage => 7;

        /// <summary>
        /// One static list serves every golem, so Drops returns the same instance each time.
        /// </summary>
        private static readonly List<Drop> DropCache = new List<Drop>
        {
            new Drop(new ItemKey(265, 0), 100f, 3, 5),
            new Drop(new ItemKey(38, 0), 100f, 0, 2)
        };

        protected override List<Drop> Drops => DropCache;

        protected override float KnockbackResistance => 1f;

        private readonly IMobAITaskFactory _mobAiTaskFactory;
        private readonly Player.ISingleplayerPlayerHolder _singleplayerPlayerHolder;

        public IronGolem(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, 
            ILivingEntityCompositor compositor,
            Player.ISingleplayerPlayerHolder singleplayerPlayerHolder) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            _mobAiTaskFactory = mobAiTaskFactory;
            _singleplayerPlayerHolder = singleplayerPlayerHolder;
            // MaxHealth is virtual; here it resolves to 100.
            Health = MaxHealth;
        }

        public override float Height
        {
            get { return 2.7f; }
        }

        public override float Width
        {
            get { return 1.4f; }
        }

        public override float MaxHealth => 100f;

        public override Vector3 AttackRadius => new Vector3(1.5f, 0.25f, 1.5f);

        public override bool IsAiEnabled => true;

        public override EntityType EntityType => EntityType.IronGolem;

        public override byte TameSkinId => 0;

        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            throw new Exception();
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            MoveSpeed = 0.85f;

            PathNavigate.AvoidsWater = true;
            // The component is bound to this golem before Tame is called on it, and the owner is
            // whichever player the holder has at this moment.
            Tame.Initialize(this);
            Tame.Tame(_singleplayerPlayerHolder.Player, false);

            if (isSurvival)
            {
                InitSurvivalAI();
            }
            else
            {
                InitCreativeAI();
            }
        }

        /// <summary>
        /// Refuses every target while Tame.IsTamed is true, and every creeper; only other entities
        /// reach the base check.
        /// </summary>
        public override bool CanAttackEntity(ILivingEntity entity)
        {
            return !Tame.IsTamed && entity.EntityType != EntityType.Creeper && base.CanAttackEntity(entity);
        }

        /// <summary>
        /// Fall and lava damage are dropped; every other damage type goes through the base handling
        /// unchanged.
        /// </summary>
        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            if (type != pDamageType.FALL && type != pDamageType.LAVA)
            {
                base.DamageEntity(damage, type, source);
            }
        }

        /// <summary>
        /// Binds the tame component to this golem before the base loader runs, the same order
        /// Initialize uses.
        /// </summary>
        public override void LoadEntity(LibNbt.Tags.NbtCompound entityTag)
        {
            Tame.Initialize(this);
            base.LoadEntity(entityTag);
        }

        /// <summary>
        /// Any entity but a creeper counts as worth attacking; unlike CanAttackEntity, the tame
        /// state is not checked here.
        /// </summary>
        public override bool ShouldAttackEntity(ILivingEntity target)
        {
            return target.EntityType != EntityType.Creeper;
        }

        public override void ToggleStaying()
        {
            base.ToggleStaying();
            // The branch runs after the base toggles IsStaying, so it sees the new state; leaving
            // stay mode clears the home with null and -1.
            if (IsStaying)
            {
                SetHomePositionAndDistance(Position3I, HomeRadius);
            } else
            {
                SetHomePositionAndDistance(null, -1);
            }
        }

        /// <summary>
        /// Creative layout: owner following uses 10 and 5, WatchClosest looks only at creative
        /// players, and no target tasks are added.
        /// </summary>
        protected override void InitCreativeAI()
        {
            Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this, true));
            Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIFollowOwner().Initialize(this, 10, 5));
            Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIMoveTowardsTarget().Initialize(this, 0.9f, 32.0f));
            Tasks.AddTask(4, _mobAiTaskFactory.CreateEntityAIMoveTowardsRestriction().Initialize(this, 1.0f));
            Tasks.AddTask(6, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this,
                typeof(Player.CreativeSingleplayerPlayer), 6.0f));
            Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }

        /// <summary>
        /// Matches the creative layout except for the tighter follow values 6 and 3, watching
        /// survival players, and two target tasks.
        /// </summary>
        protected override void InitSurvivalAI()
        {
            Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this, true));
            Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIFollowOwner().Initialize(this, 6, 3));
            Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIMoveTowardsTarget().Initialize(this, 0.9f, 32.0f));
            Tasks.AddTask(4, _mobAiTaskFactory.CreateEntityAIMoveTowardsRestriction().Initialize(this, 1.0f));
            Tasks.AddTask(6, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this,
                typeof(Player.SurvivalSingleplayerPlayer), 6.0f));
            Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));

            // HurtByTarget takes target slot 2; NearestAttackableTarget takes slot 3 and searches
            // for IAggresiveMob within 10, with CheckExceptEntityTypePredicate as its filter.
            TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, false));
            TargetTasks.AddTask(3, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this,
                typeof(IAggresiveMob),
                10.0F, 2, true, CheckExceptEntityTypePredicate));
        }

        /// <summary>
        /// Returns true for a null entity or a creeper and false for a mob of any other type.
        /// </summary>
        private bool CheckExceptEntityTypePredicate(IMob entity)
        {
            return entity == null || entity.EntityType == EntityType.Creeper;
        }
    }
}
