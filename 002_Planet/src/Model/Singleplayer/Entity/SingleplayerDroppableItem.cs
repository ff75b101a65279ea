/*
 * Simulates a dropped item stack. It spawns with a small random push and drifts with flowing
 * water. It falls under gravity, slows by the friction of the block beneath and rebounds weakly on
 * the ground. It raises its destroy event when it touches lava or outlives its lifetime. The base
 * entity's tick drives OnEntityUpdate, and PushOutOfBlocks moves the item out of blocks before
 * each move. The stack and creation tick are saved to and loaded from NBT, so age carries over.
 */
using System;
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Service.Tools;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerDroppableItem : SingleplayerEntity, ISingleplayerDroppableItem
    {
        /// <summary>
        /// Lifetime, compared with the ticks elapsed since CreateTime.
        /// </summary>
        private const int LivePeriod = 3600; // 3600 ticks = 3 min = 180 secs

        private readonly IItemStackFactory _itemStackFactory;
        /// <summary>
        /// Per-instance random source for the spawn push and the push-out speed.
        /// </summary>
        private readonly System.Random _random = new System.Random();
        private readonly IWaterPush _waterPush;

        public SingleplayerDroppableItem(IMap map, IToolsService toolsService, IWaterPush waterPush, IItemStackFactory itemStackFactory)
            : base(map, toolsService)
        {
            _waterPush = waterPush;
            _itemStackFactory = itemStackFactory;
            // LoadEntity replaces this with the saved value for items read from NBT.
            CreateTime = toolsService.TimeController.Ticks;
        }

        public override float Height => 0.3f;

        public override float Width => 0.3f;

        public long CreateTime { get; private set; }

        public bool IsBeingDisposed { get; set; }

        public ItemStack ItemStack { get; private set; }

        public long SourceEntityId { get; set; }

        public override EntityType EntityType => EntityType.Item;

        /// <summary>
        /// Adds the water-push helper to the list the base returns, so it is released too.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            var entities = base.Release();
            entities.Add(_waterPush);
            return entities;
        }

        public void SetItemStack(ItemStack itemStack)
        {
            ItemStack = itemStack;
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType)
        {
            // Each horizontal component is uniform in [-0.05, 0.05] with a fixed 0.05 upward; the
            // base Initialize leaves Motion untouched.
            MovingEntityComponent.Motion = new Vector3(
                MathU.Lerp(-0.05f, 0.05f, (float) _random.NextDouble()), 0.05f, MathU.Lerp(-0.05f, 0.05f, (float) _random.NextDouble()));
            base.Initialize(id, position, rotation, mapEntityType);
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);

            var itemTag = entityTag.Query<NbtCompound>("//Item");
            var itemId = itemTag.Get<NbtShort>("Id").Value;
            var count = itemTag.Get<NbtByte>("Count").Value;
            var damage = itemTag.Get<NbtShort>("Damage").Value;

            // Colour is optional and is read only when an "RGB" int tag exists.
            int? color = null;
            if (entityTag.Tags.Exists(t => t.Query<NbtInt>("/RGB") != null))
                color = (int) entityTag.Get<NbtInt>("RGB").Value;

            SetItemStack(_itemStackFactory.CreateItemStack(itemId, count, damage, color));
            // Keeps the saved creation tick instead of the load time, so the lifetime continues.
            CreateTime = entityTag.Get<NbtLong>("CreateTime").Value;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);

            var itemTag = new NbtCompound("Item");
            ItemStack.WriteToNbtFile(itemTag);
            nbtCompound.Tags.Add(itemTag);

            nbtCompound.Tags.Add(new NbtLong("CreateTime", CreateTime));
        }

        protected override void OnEntityUpdate()
        {
            // Lava destroys the item before any movement is worked out.
            if (IsInLava)
            {
                OnDestroy();
                return;
            }

            base.OnEntityUpdate();

            var velocity = _waterPush.TryToPushByWater(-1, 1, Map, (Vector3i) Position, 0);
            var rotation = MathU.Deg2Rad * Rotation.y;
            var sin = MathU.Sin(rotation);
            var cos = MathU.Cos(rotation);
            var f2 = velocity.y;
            var f3 = velocity.x;
            var entityVolume = f2 * f2 + f3 * f3;

            // The push is scaled to length at most 0.1. A water vector of length 2 gets factor
            // 0.05, giving 0.1. A length of 0.5 is raised to 1, giving factor 0.1 and a push of
            // 0.05. Squared lengths below 0.0001 are ignored.
            if (entityVolume >= 0.0001f)
            {
                entityVolume = MathU.Sqrt(entityVolume);
                if (entityVolume < 1.0f)
                    entityVolume = 1.0f;
                entityVolume = 0.1f / entityVolume;

                f2 *= entityVolume;
                f3 *= entityVolume;
                // Rotates the 2D push by the item's yaw into world x and z.
                var v = new Vector3(f2 * sin - f3 * cos, 0, f3 * sin + f2 * cos);
                MovingEntityComponent.Motion += v;
            }

            // Gravity takes 0.04 off vertical motion each tick before the move.
            MovingEntityComponent.Motion = new Vector3(MovingEntityComponent.Motion.x, MovingEntityComponent.Motion.y - 0.04f, MovingEntityComponent.Motion.z);
            // NoClip is true for this move only when PushOutOfBlocks found the item inside a block
            // and replaced its motion.
            NoClip = PushOutOfBlocks(Position.x, BoundingBox.center.y, Position.z);
            MovingEntityComponent.MoveEntity(MovingEntityComponent.Motion);
            // Air drag; on the ground it becomes the slipperiness of the block below times 0.98,
            // and stays at air drag if there is no block.
            var f1 = 0.98f;

            if (IsGrounded)
            {
                var blockUnderPlayerFeet = Map.GetBlock(MathU.FloorToInt(Position.x), MathU.FloorToInt(BoundingBox.min.y) - 1, MathU.FloorToInt(Position.z));
                if (blockUnderPlayerFeet != null)
                    f1 = blockUnderPlayerFeet.Slipperiness * 0.98f;
            }

            var motionX = MovingEntityComponent.Motion.x * f1;
            var motionY = MovingEntityComponent.Motion.y * 0.98f;
            var motionZ = MovingEntityComponent.Motion.z * f1;

            // Grounded vertical motion is reversed and halved: -0.2 becomes -0.196 after drag,
            // then 0.098.
            if (IsGrounded)
                motionY *= -0.5f;

            MovingEntityComponent.Motion = new Vector3(motionX, motionY, motionZ);

            // Checked after moving, so the item still moves on its last tick.
            if (ToolsService.TimeController.Ticks - CreateTime > LivePeriod) OnDestroy();
        }

        /// <summary>
        /// Returns false and leaves motion alone when the slightly shrunk box collides with no
        /// block and CheckAverageLength fails for the current cell. Otherwise it picks the nearest
        /// neighbouring face whose cell fails CheckAverageLength and sets motion on that axis
        /// toward it.
        /// </summary>
        protected bool PushOutOfBlocks(float x, float y, float z)
        {
            var iPos = MathU.FloorToInt(x);
            var jPos = MathU.FloorToInt(y);
            var kPos = MathU.FloorToInt(z);

            var minusIPos = x - iPos;
            var minusJPos = y - jPos;
            var minusKPos = z - kPos;

            var bb = BoundingBox;
            bb.Expand(-0.001f); // allow to be slightly out of colliding block
            if (!Map.CollidedWithBlocks(bb) && !Map.CheckAverageLength(iPos, jPos, kPos))
                return false;

            // Direction 3, upward, is the default when no side cell qualifies.
            var i = 3;
            var d0 = 9999.0f;
            // Each candidate wins only if its fractional distance to that face is smaller than the
            // best so far: x fraction 0.2 gives 0.2 toward -x, beaten only by a nearer face.
            if (!Map.CheckAverageLength(iPos - 1, jPos, kPos) && minusIPos < d0)
            {
                d0 = minusIPos;
                i = 0;
            }

            if (!Map.CheckAverageLength(iPos + 1, jPos, kPos) && 1.0f - minusIPos < d0)
            {
                d0 = 1.0f - minusIPos;
                i = 1;
            }

            if (!Map.CheckAverageLength(iPos, jPos + 1, kPos) && 1.0f - minusJPos < d0)
            {
                d0 = 1.0f - minusJPos;
                i = 3;
            }

            if (!Map.CheckAverageLength(iPos, jPos, kPos - 1) && minusKPos < d0)
            {
                d0 = minusKPos;
                i = 4;
            }

            if (!Map.CheckAverageLength(iPos, jPos, kPos + 1) && 1.0f - minusKPos < d0)
            {
                d0 = 1.0f - minusKPos;
                i = 5;
            }

            // Random speed in [0.1, 0.3).
            var offset = (float) _random.NextDouble() * 0.2f + 0.1f;
            var multX = MovingEntityComponent.Motion.x;
            var multY = MovingEntityComponent.Motion.y;
            var multZ = MovingEntityComponent.Motion.z;

            if (i == 0) multX = -offset;
            if (i == 1) multX = offset;
            if (i == 2) multY = -offset;
            if (i == 3) multY = offset;
            if (i == 4) multZ = -offset;
            if (i == 5) multZ = offset;

            // Only the chosen axis is replaced; the other two keep their current motion.
            MovingEntityComponent.Motion = new Vector3(multX, multY, multZ);
            return true;
        }
    }
}
