/*
 * Models the adult chicken: fixed size and health, drops, luring items, a saved egg timer and an
 * AI task list, all plugged into the AgeableEntity lifecycle. Initialize sets the move speed,
 * builds tasks through the overridable InitializeAI, and enables egg laying only for survival.
 * OnLivingUpdate counts the timer down each update. When it runs out, the chicken either drops an
 * egg item or, on a rare roll, hatches chicks directly into the physics service, then rearms the
 * timer. LoadEntity and WriteEntity keep the timer across saves under one shared tag name.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Chicken : AgeableEntity, IChicken
    {
        #region Fields

        private readonly IEntityPhysicsService _entityPhysicsService;
        protected readonly IMobAITaskFactory MobAiTaskFactory;
        public readonly IItemStackFactory ItemStackFactory;
        protected readonly ISingleplayerEntityFactory SingleplayerEntityFactory;
        /// <summary>
        /// Set only in Initialize, from isSurvival. While it is false, OnLivingUpdate never touches
        /// the egg timer.
        /// </summary>
        private bool _canSpawnEgg;

        #endregion

        #region Constructors

        public Chicken(
            Model.Map.IMap map,
            IToolsService toolsService,
            IMobAITaskFactory mobAiTaskFactory,
            ISingleplayerEntityFactory singleplayerEntityFactory,
            IEntityPhysicsService entityPhysicsService, 
            IItemStackFactory itemStackFactory,
            ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            MobAiTaskFactory = mobAiTaskFactory;
            SingleplayerEntityFactory = singleplayerEntityFactory;
            _entityPhysicsService = entityPhysicsService;
            ItemStackFactory = itemStackFactory;
            Health = MaxHealth;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Built anew on every read. Whether IsBurning holds at that moment decides which of the
        /// two 100-percent drops is used.
        /// </summary>
        protected override List<Drop> Drops
        {
            get
            {
                return new List<Drop>
                {
                    new Drop(new ItemKey(288), 50F, 0, 3),
                    IsBurning ? new Drop(new ItemKey(366), 100F, 1) : new Drop(new ItemKey(365), 100F, 1)
                };
            }
        }

        protected override float SafeHeightToFall => 256f;
        /// <summary>
        /// Returns a new set on each access, so changes a caller makes to it don't carry over to
        /// the next read.
        /// </summary>
        public override HashSet<short> LuringItems
        {
            get
            {
                var itemIds = new HashSet<short>();
                itemIds.Add((short)295);
                itemIds.Add((short)362);
                itemIds.Add((short)435);
                itemIds.Add((short)361);

                return itemIds;
            }
        }

        public int TicksToSpawnEgg { get; set; }

        public override float Height => 0.7f;
        public override float Width => 0.5f;
        public override float MaxHealth => 4;
        public override bool IsAiEnabled => true;
        public override EntityType EntityType => EntityType.Chicken;

        #endregion

        #region Methods

        /// <summary>
        /// Ignores its argument and always asks the factory for a Chick. The cast relies on the
        /// factory returning an IAgeableEntity for that type.
        /// </summary>
        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            return (IAgeableEntity)SingleplayerEntityFactory.CreateEntity(EntityType.Chick);
        }

        /// <summary>
        /// Base initialization runs first, then speed and AI are applied. Because InitializeAI is
        /// virtual, a Chick instance builds its own list here. The egg timer starts at 6000 plus
        /// Random.Next(0, 6000).
        /// </summary>
        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            MoveSpeed = 0.29f;
            InitializeAI();
            _canSpawnEgg = isSurvival;
            TicksToSpawnEgg = 6000 + Random.Next(0, 6000);
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);
            // The tag name must match the one WriteEntity writes, spelling included.
            TicksToSpawnEgg = entityTag.Get<NbtInt>("TicksToSpawEgg").Value;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);

            nbtCompound.Tags.Add(new NbtInt("TicksToSpawEgg", TicksToSpawnEgg));
        }

        protected virtual void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(2, MobAiTaskFactory.CreateEntityAIMate().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(6, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 6F));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }

        protected override void OnLivingUpdate()
        {
            base.OnLivingUpdate();

            if (!_canSpawnEgg)
                return;

            if (!IsChild)
            {
                // The post-decrement compares the value before it drops. With a timer of 1, this
                // update sees 1 and leaves 0. The next update sees 0 and fires.
                if (TicksToSpawnEgg-- <= 0)
                {
                    // When Random.Next(0, 8) returns 0, chicks hatch on the spot; otherwise a
                    // single egg item is dropped.
                    if (Random.Next(0, 8) == 0)
                    {
                        // Four chicks hatch when Random.Next(0, 32) returns 0, otherwise one.
                        var eggQuantity = Random.Next(0, 32) == 0 ? 4 : 1;

                        for (var i = 0; i < eggQuantity; i++)
                        {
                            var chick = CreateChild(this);
                            var horizontalSpawnStep = ((i % 2) - 0.5f) / 4f; // either -0.125f or 0.125f
                            // Because i / 2 is integer division, this is -0.125 for i of 0 and 1
                            // and 0.125 for i of 2 and 3. Combined with the horizontal step, four
                            // chicks sit at the corners of a 0.25-wide square around the parent. A
                            // single chick lands at (-0.125, -0.125).
                            var verticalSpawnStep = ((i / 2) - 0.5f) / 4f;
                            var chickenPosition = new Vector3(Position.x + horizontalSpawnStep, Position.y + 0.5f, Position.z + verticalSpawnStep);

                            // Position and bounds are set before Initialize. Initialize gets the
                            // same point, the parent's yaw, this chicken's EntityType converted
                            // with ToPType, and isSurvival set to true.
                            chick.SetPositionAndBounds(chickenPosition);
                            chick.Initialize(MapEntityIdGenerator.NextId, chickenPosition, Rotation.y, EntityType.ToPType(), true);

                            // Applied after Initialize, using the same value that Chick's
                            // constructor sets.
                            chick.Age.GrowingAge = 24000;

                            // The chick joins the simulation only once it is handed to the physics
                            // service.
                            _entityPhysicsService.AddEntity(chick);
                        }
                    }
                    else
                    {
                        // The egg stack is dropped at the chicken's position, tagged with this
                        // chicken's Id.
                        var egg = ItemStackFactory.CreateItemStack(344, 1, 0, null);
                        _entityPhysicsService.CreateDroppableItem(egg, Position, Id);
                    }

                    // Rearmed the same way as in Initialize, whichever branch ran.
                    TicksToSpawnEgg = 6000 + Random.Next(0, 6000);
                }
            }
        }
        #endregion
    }
}
