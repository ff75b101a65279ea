/*
 * Models the cow: size, health, skin count, drops, a single luring item and a fixed AI task list
 * on top of AgeableEntity. Initialize sets the move speed, tells the path navigator to avoid
 * water, then builds tasks through the overridable InitializeAI. Breeding goes through
 * CreateChild, which always produces a Calf from the entity factory.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Cow : AgeableEntity, ICow
    {
        #region Fields

        protected readonly IMobAITaskFactory MobAiTaskFactory;
        protected readonly ISingleplayerEntityFactory SingleplayerEntityFactory;

        #endregion

        #region Constructors

        public Cow(
            Model.Map.IMap map,
            IToolsService toolsService,
            IMobAITaskFactory mobAiTaskFactory,
            ISingleplayerEntityFactory singleplayerEntityFactory,
            ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            MobAiTaskFactory = mobAiTaskFactory;
            SingleplayerEntityFactory = singleplayerEntityFactory;
            Health = MaxHealth;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Built anew on each read. Whether IsBurning holds at that moment picks which of the two
        /// 100-percent drops appears; the first entry is the 50-percent drop with a 0 to 2 range.
        /// </summary>
        protected override List<Drop> Drops
        {
            get
            {
                return new List<Drop>
                {
                    new Drop(new ItemKey(334), 50F, 0, 2),
                    IsBurning ? new Drop(new ItemKey(364), 100F, 1) : new Drop(new ItemKey(363), 100F, 1)
                };
            }
        }
        /// <summary>
        /// A new one-element set on every access, so callers never share an instance.
        /// </summary>
        public override HashSet<short> LuringItems
        {
            get
            {
                var itemIds = new HashSet<short>();
                itemIds.Add((short)296);

                return itemIds;
            }
        }


        public override float ExpandWidthBoundingBox => 0.5F;
        public override float Height => 1.3f;
        public override float Width => 0.9f;
        public override float MaxHealth => 10;
        public override bool IsAiEnabled => true;

        public override byte SkinCount => 0x03;

        public override EntityType EntityType => EntityType.Cow;

        #endregion

        #region Methods

        /// <summary>
        /// Ignores the partner argument. The cast relies on the factory's Calf entity implementing
        /// IAgeableEntity.
        /// </summary>
        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            return (IAgeableEntity)SingleplayerEntityFactory.CreateEntity(EntityType.Calf);
        }

        /// <summary>
        /// base.Initialize runs first. The speed, the water avoidance on PathNavigate and the tasks
        /// are then applied on top of whatever it set.
        /// </summary>
        public override void Initialize(long id, Vector3 position, float rotation, 
            pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            MoveSpeed = 0.25f;
            PathNavigate.AvoidsWater = true;
            InitializeAI();
        }

        /// <summary>
        /// Virtual so a subclass can supply its own list. The slots match the adult chicken's,
        /// except that Wander, WatchClosest and LookIdle sit at 5, 6 and 7 instead of 6, 7 and 8.
        /// </summary>
        protected virtual void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(2, MobAiTaskFactory.CreateEntityAIMate().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(5, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(6, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 6F));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }

        #endregion
    }
}
