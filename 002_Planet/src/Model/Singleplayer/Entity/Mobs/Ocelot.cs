/*
 * Defines the ocelot, a tameable mob whose AI depends on game mode and tame state. The constructor
 * picks the skin used once tamed, and Initialize records the mode after the base setup.
 * InitSurvivalAI builds the full list: a sit task kept in AiSit, tempting, owner following,
 * attacking, mating and a chicken-targeting task. SetupTamedAI adds or removes a player-avoiding
 * task in slot 4 depending on whether the ocelot is tamed. IsStaying reaches AiSit only once
 * InitSurvivalAI has created it.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    using System.Collections.Generic;
    using Enums;
    using Model.Entity;
    using Model.Map;
    using protocol;
    using Service.Singleplayer.AITask;
    using Service.Singleplayer.Components;
    using Service.Tools;
    using UnityEngine;
    using Vector3 = UnityEngine.Vector3;

    public class Ocelot : TameableEntity, IOcelot
    {
        /// <summary>
        /// Candidate values for TameSkinId; the constructor picks one per ocelot and it is kept for
        /// the ocelot's lifetime.
        /// </summary>
        private readonly byte[] _tameSkinArray =  new byte[] { 0x1, 0x2, 0x3, 0x4, 0x5};
        private readonly IMobAITaskFactory _mobAiTaskFactory;
        private readonly ISingleplayerEntityFactory _singleplayerEntityFactory;
        private readonly byte _tameSkinId;
        private IEntityAIAvoidEntity _avoidEntity;
        /// <summary>
        /// Set in Initialize and read by OcelotKitten.GrowingUp to rebuild the AI for the same
        /// mode.
        /// </summary>
        protected bool IsSurvival;

        public Ocelot(IMap map, IToolsService toolsService, 
            IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor,
            ISingleplayerEntityFactory singleplayerEntityFactory) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            _mobAiTaskFactory = mobAiTaskFactory;
            _singleplayerEntityFactory = singleplayerEntityFactory;
            _tameSkinId = Tools.Tools.GetRandomItem(_tameSkinArray);
        }

        public override HashSet<short> LuringItems
        {
            get
            {
                // A new set is built on every read; TamingItems returns the same contents.
                HashSet<short> hashSet = new HashSet<short>(); 
                hashSet.Add(349); 
                hashSet.Add(350);
                return hashSet;
            }
        }

        public override float Height
        {
            get { return 0.7f; }
        }

        public override float Width
        {
            get { return 0.6f; }
        }

        public override float MaxHealth => 5f;

        public override bool IsAiEnabled => true;

        public override EntityType EntityType => EntityType.Ocelot;

        public IEntityAISit AiSit { get; private set; }

        public override bool IsStaying
        {
            get { return base.IsStaying; }
            set
            {
                base.IsStaying = value;

                // AiSit stays null in creative mode, so the stay flag is stored but no sit task is
                // told about it.
                if (AiSit != null)
                {
                    AiSit.SetSit(value);
                }
            }
        }

        public override byte TameSkinId => _tameSkinId;

        public override HashSet<short> TamingItems => LuringItems;

        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            var entity = (ITameableEntity) this._singleplayerEntityFactory.CreateEntity(EntityType.OcelotKitten);
            // Random.Next(0, 2) returns 0 or 1, so the kitten takes this parent's skin on 0 and
            // the partner's on 1.
            entity.SkinId = Random.Next(0, 2) == 0 ? SkinId : ageableEntity.SkinId;
            return entity;
        }

        public override void Fall(float fallDistance)
        {
        }

        public override bool CanSeeTarget(ILivingEntity targetEntity)
        {
            // Players are always reported as visible, skipping the base check.
            if (targetEntity is Player.ISingleplayerPlayer)
            {
                return true;
            }

            return base.CanSeeTarget(targetEntity);
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            PathNavigate.AvoidsWater = true;
            // Stored only after base.Initialize returns, so code run during the base setup does
            // not yet see this value.
            IsSurvival = isSurvival;
        }

        protected override void InitCreativeAI()
        {
            Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
            Tasks.AddTask(4, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(5, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this,
                typeof(Player.ISingleplayerPlayer), 8.0f));
        }

        protected override void InitSurvivalAI()
        {
            // Created before the list is built so the same instance can be kept in AiSit and
            // placed in slot 2.
            AiSit = (IEntityAISit) _mobAiTaskFactory.CreateEntityAISit().Initialize(this);

            Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(2, AiSit);
            Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAITempt().Initialize(this, true));
            Tasks.AddTask(5, _mobAiTaskFactory.CreateEntityAIFollowOwner().Initialize(this, 10, 5));
            Tasks.AddTask(6, ((IEntityAIMoveToBlock) _mobAiTaskFactory.CreateEntityAIOcelotSit()).Initialize(this, 6));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAILeapAtTarget().Initialize(this, 0.3f));
            Tasks.AddTask(8, ((IEntityAIBase) _mobAiTaskFactory.CreateEntityAIAttackOnCollide()).Initialize(this));
            Tasks.AddTask(9, _mobAiTaskFactory.CreateEntityAIMate().Initialize(this));
            Tasks.AddTask(10, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(11, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this,
                typeof(Player.ISingleplayerPlayer), 8.0f));

            // Targets IChicken within 10, and NoTamedEntityTypePredicate narrows the match to the
            // Chicken and Chick types.
            TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAITargetNonTamed().Initialize(NoTamedEntityTypePredicate, this, typeof(IChicken), 10, false));
        }

        protected override void SetupTamedAI()
        {
            // Created once and then reused, so repeated calls never build a second avoid task.
            if (_avoidEntity == null)
            {
                _avoidEntity =
                    _mobAiTaskFactory.CreateEntityAIAvoidEntity().Initialize(this,
                        typeof(Player.ISingleplayerPlayer), 16.0f);
            }

            // Removed before the tame check so the list never holds two copies and a tamed ocelot
            // loses the task.
            Tasks.RemoveTask((EntityAIBase) _avoidEntity);

            if (!Tame.IsTamed)
            {
                // Only untamed ocelots avoid players, within 16; the survival layout leaves slot 4
                // free for this task.
                Tasks.AddTask(4, _avoidEntity);
            }
        }

        private bool NoTamedEntityTypePredicate(ILivingEntity entity)
        {
            return entity.EntityType == EntityType.Chicken || entity.EntityType == EntityType.Chick;
        }
    }
}
