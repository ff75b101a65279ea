/*
 * Runs the shared per-tick behaviour of AI-driven mobs: movement physics, jumping, fall damage,
 * damage with knockback, revenge tracking, loot rolls and saving the skin to NBT. Each
 * OnEntityUpdate runs the base update, the cactus collision tick and then OnLivingUpdate.
 * OnLivingUpdate damps tiny motion, runs AI tasks when IsAiEnabled, handles jumping, counts down
 * the revenge timer and finally moves the mob through MoveEntityWithHeading. Initialize has to run
 * before any update or damage, because it creates the task lists, move and jump helpers and path
 * navigation that UpdateAiTasks and DamageEntity call. An animation change only sets a dirty flag,
 * and that flag is turned into one EntityAnimationUpdate event at the end of the update.
 */
using System;
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Path;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;
using Zenjector.Interface;
using Random = System.Random;

namespace Planet.Model.Singleplayer.Entity
{
    public abstract class Mob : LivingEntity, IMob
    {
        /// <summary>
        /// IsHeadInWater tests the block a quarter of Height above Position.y, not the feet block.
        /// </summary>
        private const int HeightDivider = 4;

        private readonly IWaterPush _waterPush;
        private readonly Random _random = new Random();

        /// <summary>
        /// Set by SetAnimation and cleared after the event is raised, so several animation changes
        /// within one update produce a single event.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// Backing store for RevengeTarget, tracked apart from AttackTarget and limited by
        /// _revengeTimer.
        /// </summary>
        private ILivingEntity _entityToAttack;

        /// <summary>
        /// Jump cooldown. It is set to 10 after a grounded jump, drops by one each living update
        /// and goes back to 0 whenever the mob stops jumping.
        /// </summary>
        private int _jumpTicks;
        private ILivingEntity _lastAttackingEntity;
        /// <summary>
        /// Ticks left before RevengeTarget is dropped. It restarts at LimitRevengeTimer whenever a
        /// non-null target is assigned.
        /// </summary>
        private int _revengeTimer;

        protected override int BaseAttackDamage { get { return 3; } }

        /// <summary>
        /// A null list means the mob has no regular drops, and GetLoot skips it.
        /// </summary>
        protected virtual List<Drop> Drops { get { return null; } }

        /// <summary>
        /// Launch speed worked out in JumpHeightModifierOnChangeValue from MaxJumpHeight. Jump and
        /// the move-down step use it.
        /// </summary>
        private float JumpVelocity { get; set; }

        private float JumpVelocityModifier { get; set; }

        protected Random Random { get { return _random; } }

        /// <summary>
        /// When CanDropRareItems is true, GetLoot picks one random entry from this list.
        /// </summary>
        protected virtual List<Drop> RareDrops { get { return null; } }

        /// <summary>
        /// Falls up to this distance do no damage. Only the distance beyond it counts in Fall.
        /// </summary>
        protected virtual float SafeHeightToFall { get { return 3.0f; } }

        protected IEntityAITasks TargetTasks { get; private set; }

        protected IEntityAITasks Tasks { get; set; }

        private IWaterPush WaterPush { get { return _waterPush; } }

        /// <summary>
        /// Acceleration passed to MoveFlying while the mob is airborne, in place of the ground
        /// factor.
        /// </summary>
        private readonly float JumpMovementFactor = 0.02f;

        protected Mob(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor) : base(map, toolsService, compositor)
        {
            _waterPush = Compositor.GetComponent<WaterPush>();

            Animation = pMobAnimation.NO_ANIMATION;
            // Random.Next excludes its upper bound, so SkinId falls in 0 to SkinCount - 1. With
            // the default SkinCount of 1 it is always 0.
            SkinId = (byte) _random.Next(0, SkinCount);
            Health = MaxHealth;
            CactusCollision.Initialize(this);

            // EntitySenses answers CanSeeTarget, and UpdateAiTasks clears its cache every AI
            // update.
            EntitySenses = mobAiTaskFactory.CreateEntitySenses().Initialize(this);
        }

        public override long Id { get; set; }

        public override ILivingEntity AttackTarget { get; set; }

        public override ILivingEntity RevengeTarget
        {
            get { return _entityToAttack; }
            set
            {
                _entityToAttack = value;
                // Assigning a target restarts the countdown at 100 ticks, and clearing it zeroes
                // the timer. OnLivingUpdate then drops the target when the timer runs out or the
                // target dies.
                _revengeTimer = _entityToAttack != null ? LimitRevengeTimer : 0;
            }
        }

        public pMobAnimation Animation { get; private set; }

        public virtual Vector3 AttackRadius
        {
            get { return new Vector3(0.5f, 0.25f, 0.5f); }
        }

        public virtual CreatureType CreatureType
        {
            get { return CreatureType.Creature; }
        }

        public IEntitySenses EntitySenses { get; private set; }

        public bool HasHome
        {
            get { return HomePosition.HasValue; }
        }

        public Transform Head { get; set; }

        public Vector3i? HomePosition { get; private set; }

        public virtual bool IsAiEnabled
        {
            get { return false; }
        }

        public virtual bool IsChild
        {
            get { return false; }
        }

        public virtual bool IsHeadInWater
        {
            // The height is rounded to the nearest block row. OnLivingUpdate uses this so that a
            // jumping mob in water only swims upward while this check holds.
            get { return Map.GetBlockMaterial(Position3I.X, (Position.y + Height / HeightDivider).RoundToInt(), Position3I.Z) == Planet.Model.Map.Block.Material.BlockMaterial.Water; }
        }

        public IJumpEntityHelper JumpHelper { get; private set; }

        public virtual float LandMovementFactor
        {
            get { return 0.1f; }
        }

        public ILivingEntity LastAttackingEntity
        {
            get { return _lastAttackingEntity; }
            // Null assignments are ignored, so the last non-null attacker stays stored.
            set
            {
                if (value != null)
                {
                    _lastAttackingEntity = value;
                }
            }
        }

        public virtual int Maturity
        {
            get { return 0; }
        }

        public int MaximumHomeDistance { get; private set; }

        public IMoveEntityHelper MoveHelper { get; protected set; }

        public IPathNavigate PathNavigate { get; private set; }

        public virtual byte SkinCount
        {
            get { return 1; }
        }

        public virtual byte SkinId { get; set; }

        public event Action<IMob> EntityAnimationUpdate;

        /// <summary>
        /// A fall deals the distance beyond SafeHeightToFall as damage, for example 7 - 3 = 4. A
        /// slime block below cuts that to 0.8, which DamageEntity truncates to 0 when the modifier
        /// is 1. No damage is done without gravity, within the safe height, in water or lava, or
        /// when the block below is missing, a hay bale or a liquid.
        /// </summary>
        public override void Fall(float fallDistance)
        {
            if (!IsGravity || fallDistance <= SafeHeightToFall || IsInWater || IsInLava)
            {
                return;
            }

            var block = Map.GetBlock(Position3I + Vector3i.Down);

            if (block == null)
            {
                return;
            }

            if (block.Id == (byte) ebId.BlocksHayBale || block.IsLava || block.IsWater)
            {
                return;
            }

            float n = fallDistance - SafeHeightToFall;

            if (block.Id == (byte) ebId.BlocksSlimeBlock)
            {
                n *= 0.2f;
            }

            DamageEntity(n, pDamageType.FALL);
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            // The helpers are built after base.Initialize and then the jump speeds are worked out
            // again. Calling Initialize again replaces every helper and task list with a fresh
            // one.
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);

            Tasks = new EntityAITasks();
            TargetTasks = new EntityAITasks();
            MoveHelper = new MoveEntityHelper(this);
            JumpHelper = new JumpEntityHelper(this);
            PathNavigate = new PathNavigate(this, Map, SearchRange);

            JumpHeightModifierOnChangeValue();
        }

        public bool IsWithinHomeDistance(int x, int y, int z)
        {
            // With no home, every position counts as inside. Otherwise the squared distance is
            // compared strictly with MaximumHomeDistance squared, so with a distance of 10, a
            // squared distance of exactly 100 is outside.
            return HomePosition.HasValue ? HomePosition.Value.DistanceSquared(new Vector3i(x, y, z)) < MaximumHomeDistance * MaximumHomeDistance : true;
        }

        public bool IsWithinHomeDistance(Vector3i position)
        {
            return IsWithinHomeDistance(position.X, position.Y, position.Z);
        }

        public virtual void AttackEntityAsMob(ISingleplayerEntity entity)
        {
            // The explicit cast means the entity has to be an ILivingEntity. The attacked entity
            // becomes the revenge target, and AttackPoints is truncated to whole damage.
            RevengeTarget = (ILivingEntity) entity;
            entity.DamageEntity((int) AttackPoints.Result, pDamageType.HIT, this);
        }

        public virtual bool CanAttackEntity(ILivingEntity entity)
        {
            // Every entity type except Ghast can be attacked.
            return !(entity.EntityType == EntityType.Ghast);
        }

        public bool CanInteractWithTarget(float targetDistanceSqr)
        {
            // Returns true when there is no target, the target is dead, or it is farther than the
            // given squared distance. False means a live target is within range.
            return AttackTarget == null || !AttackTarget.IsAlive || GetDistanceSqrToEntity(AttackTarget) > targetDistanceSqr;
        }

        public bool CanSeeTarget()
        {
            // Passes AttackTarget as it stands, which may be null.
            return EntitySenses.CanSee(AttackTarget);
        }

        /// <summary>
        /// Each regular drop is rolled on its own through AddDropItem, and at most one rare drop is
        /// added. The list is empty when nothing passes its roll.
        /// </summary>
        public virtual List<pItemStack> GetLoot()
        {
            var loot = new List<pItemStack>();

            if (Drops != null)
            {
                foreach (var drop in Drops)
                {
                    AddDropItem(drop, loot);
                }
            }

            if (CanDropRareItems && RareDrops != null)
            {
                AddDropItem(RareDrops[_random.Next(0, RareDrops.Count)], loot);
            }

            return loot;
        }

        public virtual void Jump()
        {
            // JumpVelocity is sqrt(-2·g·h), so GravityAcceleration is expected to be negative and
            // adding half of it lowers the launch speed. SpeedModifier scales the result, and
            // horizontal motion is kept.
            Motion = new Vector3(Motion.x, (JumpVelocity + ToolsService.SetupProtocolSettings.GravityAcceleration / 2.0f) * SpeedModifier.Result, Motion.z);
        }

        public void SetAnimation(pMobAnimation animation)
        {
            // The event is not raised here. OnDirty defers it to the end of the next
            // OnEntityUpdate.
            Animation = animation;

            OnDirty();
        }
       
        public void SetHomePositionAndDistance(Vector3i? position, int distance)
        {
            // A null position removes the home, and IsWithinHomeDistance then accepts every
            // position.
            HomePosition = position;
            MaximumHomeDistance = distance;
        }

        public override IList<IReleasable> Release()
        {
            // Clears the helper and target references and the event handlers before the base
            // release.
            Tasks = null;
            TargetTasks = null;
            MoveHelper = null;
            JumpHelper = null;
            PathNavigate = null;
            AttackTarget = null;
            EntityAnimationUpdate = null;

            return base.Release();
        }

        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            // Damage to a mob that is already dead is ignored, so OnDestroy runs only once per
            // death.
            if (Health <= 0.0f)
            {
                return;
            }

            // The damage is scaled by DamageModifier and truncated. For example, 2.5 with a
            // modifier of 1 removes 2 health.
            Health -= (int) (damage * DamageModifier.Result);

            if (source != null)
            {
                // A damaging source restarts the attacker-reset countdown at 100 ticks, and
                // OnLivingUpdate counts it down.
                TicksLeftBeforeAttackerReset = TicksBeforeReset;
            }

            long entityId = source != null ? source.Id : 0;

            // On death, movement stops and OnDestroy gets the attacker id, which is 0 when there
            // is no source. OnReceiveDamage is then skipped.
            if (Health <= 0.0f)
            {
                MoveHelper.Stop();
                OnDestroy(entityId);
                return;
            }

            if (source is IronGolem)
            {
                // An IronGolem hit replaces all motion with a straight-up impulse of sqrt(4·(-g))
                // from SetEntityImpulse, with no revenge target and no knockback roll.
                SetEntityImpulse(Vector3.up);
            }
            else
            {
                if (source != null)
                {
                    // Self-inflicted damage or damage from a non-living source clears the revenge
                    // target instead of setting one.
                    RevengeTarget = source == this || !(source is ILivingEntity) ? null : source as ILivingEntity;

                    // NextDouble lies in [0, 1), so a KnockbackResistance of 0 always knocks the
                    // mob back and 1 never does.
                    if (_random.NextDouble() > KnockbackResistance)
                    {
                        var velocity = (Position - source.Position).normalized * 0.4f;
                        // Set overwrites the vertical part, so knockback is 0.4 horizontally away
                        // from the source and always lifts by 0.3, whatever the height difference.
                        velocity.Set(velocity.x, 0.3f, velocity.z);
                        AddVelocity(velocity);
                    }
                }
                else if (!IsInWater)
                {
                    // Damage with no source gives a small 0.3 hop, except in water.
                    AddVelocity(0.0f, 0.3f, 0.0f);
                }
            }

            OnReceiveDamage(Id, entityId, type);
        }

        public override int GetMaxRequiredSpawnLight()
        {
            // Together with the minimum, mobs spawn at light levels 9 to 15.
            return 15;
        }

        public override int GetMinRequiredSpawnLight()
        {
            return 9;
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);

            // The skin is stored under the "Color" byte tag, the same key WriteEntity writes.
            SkinId = entityTag.Get<NbtByte>("Color").Value;
        }

        public override void Move(Vector2 position)
        {
            // The input's y component drives forward movement and its x component drives strafing.
            SetStrafingAndForward(position.y, position.x);
        }

        public override void Stop()
        {
            // Clears only the jump and descend flags. Strafe and forward inputs keep their values.
            IsJumping = false;
            IsMoveDown = false;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);

            nbtCompound.Tags.Add(new NbtByte("Color", SkinId));
        }

        protected override void JumpHeightModifierOnChangeValue()
        {
            // Both speeds use v = sqrt(2·(-g)·h). For example, a gravity of -8 with a height of 1
            // gives sqrt(16) = 4. JumpVelocity uses MaxJumpHeight, and JumpVelocityModifier uses
            // the modifier and drives swimming upward.
            JumpVelocity = MathU.Sqrt(2.0f * -ToolsService.SetupProtocolSettings.GravityAcceleration * MaxJumpHeight);
            JumpVelocityModifier = MathU.Sqrt(2.0f * -ToolsService.SetupProtocolSettings.GravityAcceleration * JumpHeightModifier.Result);
        }

        protected virtual void MoveEntityWithHeading(float strafe, float forward)
        {
            // In water, the mob accelerates at 0.02, keeps 80% of its motion and sinks 0.02 per
            // tick. Fall distance resets, and the mob skips the land physics below.
            if (IsInWater && IsGravity)
            {
                FallDistance = 0.0f;
                float priorY = Position.y;
                var pushVector = WaterPush.TryToPushByWater(-1, 1, Map, (Vector3i) Position, Rotation.y);
                MoveFlying(strafe + pushVector.y, forward + pushVector.x, 0.02f);
                MovingEntityComponent.MoveEntity(Motion);
                Motion = Motion * 0.8f;
                Motion = new Vector3(Motion.x, Motion.y - 0.02f, Motion.z);

                // IsOffsetPositionInLiquid is true when the shifted box hits neither blocks nor
                // liquid. The y offset removes this tick's movement, so a mob pushed against a
                // wall with free space 0.6 above is lifted at 0.3 to climb out.
                if (IsCollidedHorizontally && IsOffsetPositionInLiquid(Motion.x, Motion.y + 0.6f - Position.y + priorY, Motion.z))
                {
                    Motion = new Vector3(Motion.x, 0.3f, Motion.z);
                }

                return;
            }

            // The friction factor is 0.91 in the air. On the ground it is the slipperiness of the
            // block under the bounding box times 0.91, or 0.546 when no block is found.
            float factor = 0.91f;

            if (IsGrounded)
            {
                factor = 0.54600006f;
                var block = Map.GetBlock(MathU.FloorToInt(Position.x), MathU.FloorToInt(BoundingBox.min.y) - 1, MathU.FloorToInt(Position.z));

                if (block != null)
                {
                    factor = block.Slipperiness * 0.91f;
                }
            }

            // The ground acceleration scales with 0.16277136 / factor³, and 0.546³ ≈ 0.16277. A
            // slipperiness of 0.6 gives a scale of about 1, so the push is 0.1. A slipperiness of
            // 0.98 gives factor ≈ 0.892 and a scale of about 0.23, so the push is about 0.023.
            float factor2 = 0.16277136f / (factor * factor * factor);
            float result;

            if (IsGrounded)
            {
                result = LandMovementFactor;
                result *= factor2;
            }
            else
            {
                result = JumpMovementFactor;
            }

            var push = WaterPush.TryToPushByWater(0, 1, Map, (Vector3i) Position, Rotation.y);
            MoveFlying(strafe + push.y, forward + push.x, result);

            // On a ladder, horizontal speed is clamped to ±0.15, fall distance is reset and
            // descent is limited to 0.15 per tick.
            if (IsOnLadder)
            {
                const float num6 = 0.15f;

                if (Motion.x < -num6)
                {
                    Motion = new Vector3(-num6, Motion.y, Motion.z);
                }

                if (Motion.x > num6)
                {
                    Motion = new Vector3(num6, Motion.y, Motion.z);
                }

                if (Motion.z < -num6)
                {
                    Motion = new Vector3(Motion.x, Motion.y, -num6);
                }

                if (Motion.z > num6)
                {
                    Motion = new Vector3(Motion.x, Motion.y, num6);
                }

                MovingEntityComponent.FallDistance = 0.0f;

                if (Motion.y < -0.15f)
                {
                    Motion = new Vector3(Motion.x, -0.15f, Motion.z);
                }
            }

            MovingEntityComponent.MoveEntity(Motion);

            // Pushing into a wall while on a ladder sets a climb speed of 0.2.
            if (IsCollidedHorizontally && IsOnLadder)
            {
                Motion = new Vector3(Motion.x, 0.2f, Motion.z);
            }

            if (IsGravity)
            {
                Motion = new Vector3(Motion.x, Motion.y - 0.08f, Motion.z);
            }

            // A mob without gravity and with no input gets a factor of 0 and stops dead.
            if (MathU.Approximately(strafe, 0.0f, 0.000001f) && MathU.Approximately(forward, 0.0f, 0.000001f) && !IsGravity)
            {
                factor = 0.0f;
            }

            // With gravity, vertical motion keeps 98% per tick. Without gravity, all three axes
            // use the same friction factor.
            Motion = new Vector3(Motion.x * factor, Motion.y * (!IsGravity ? factor : 0.98f), Motion.z * factor);
        }

        /// <summary>
        /// Inputs with a squared length below 0.0001 are ignored. The length is floored at 1, so
        /// weak input keeps its size while diagonal input is normalised. For example, (1, 1) gives
        /// each part coof/√2, and forward 0.5 alone gives 0.5·coof. Mobs with gravity turn the
        /// input by yaw only, given in degrees. Other mobs turn it by the full rotation, so pitch
        /// affects their flight.
        /// </summary>
        protected void MoveFlying(float strafe, float forward, float coof)
        {
            float num = strafe * strafe + forward * forward;

            if (num >= 0.0001f)
            {
                num = MathU.Sqrt(num);

                if (num < 1.0f)
                {
                    num = 1.0f;
                }

                num = coof / num;
                strafe *= num;
                forward *= num;

                if (IsGravity)
                {
                    float n6 = 0.01745329f * Rotation.y;

                    Motion = new Vector3(
                        Motion.x + (strafe * MathU.Sin(n6) - forward * MathU.Cos(n6)),
                        Motion.y,
                        Motion.z + (forward * MathU.Sin(n6) + strafe * MathU.Cos(n6)));

                    return;
                }

                var vectorDirection = new Vector3(-forward, 0, strafe);
                Motion += Quaternion.Euler(Rotation) * vectorDirection;
            }
        }

        protected virtual void OnDoJump() { }

        protected override void OnEntityUpdate()
        {
            if (!IsAlive || !Enabled)
            {
                return;
            }

            // The base update may kill or disable the mob, so the check is repeated after it.
            base.OnEntityUpdate();

            if (!IsAlive || !Enabled)
            {
                return;
            }

            CactusCollision.UpdateTick();
            OnLivingUpdate();

            if (_dirty)
            {
                // The deferred animation event is raised after OnLivingUpdate, so it reflects this
                // tick's final animation.
                OnEntityAnimationUpdate();
                _dirty = false;
            }
        }

        protected virtual void OnLivingUpdate()
        {
            if (!Enabled)
            {
                return;
            }

            if (TicksLeftBeforeAttackerReset > 0)
            {
                TicksLeftBeforeAttackerReset--;
            }

            if (_jumpTicks > 0)
            {
                _jumpTicks--;
            }

            // Components below 0.001 snap to zero, so drag never leaves endless tiny drift.
            if (MathU.Abs(Motion.x) < 0.001f)
            {
                Motion = new Vector3(0.0f, Motion.y, Motion.z);
            }

            if (MathU.Abs(Motion.y) < 0.001f)
            {
                Motion = new Vector3(Motion.x, 0.0f, Motion.z);
            }

            if (MathU.Abs(Motion.z) < 0.001f)
            {
                Motion = new Vector3(Motion.x, Motion.y, 0.0f);
            }

            if (IsAiEnabled)
            {
                UpdateAiTasks();
            }

            // On land, a jump needs the ground and a cleared cooldown, while mobs without gravity
            // jump on every tick the flag is set. In water or lava the mob only rises when its
            // head is in water, and in lava without that it does nothing.
            if (IsJumping)
            {
                if (!IsInWater && !IsInLava)
                {
                    if ((IsGrounded && _jumpTicks == 0) || !IsGravity)
                    {
                        Jump();
                        _jumpTicks = 10;
                    }
                }
                else if (IsHeadInWater)
                {
                    Motion = new Vector3(Motion.x, Motion.y + 0.04f + JumpVelocityModifier, Motion.z);
                }
            }
            else
            {
                // Letting go of jump clears the cooldown, so the next press can jump at once.
                _jumpTicks = 0;
            }

            if (IsGravity)
            {
                // Moving down only applies to mobs without gravity.
                IsMoveDown = false;
            }

            if (IsMoveDown && !IsGravity)
            {
                Motion = new Vector3(Motion.x, -JumpVelocity * SpeedModifier.Result, Motion.z);
            }

            if (!IsAlive)
            {
                return;
            }

            if (_entityToAttack != null)
            {
                // The revenge target is dropped when it dies or when the 100-tick timer runs out.
                if (!_entityToAttack.IsAlive)
                {
                    RevengeTarget = null;
                }
                else
                {
                    if (_revengeTimer > 0)
                    {
                        _revengeTimer--;
                    }
                    else
                    {
                        RevengeTarget = null;
                    }
                }
            }

            // Movement runs last, so it uses the strafe and forward inputs set by the AI tasks
            // this tick.
            MoveEntityWithHeading(MoveStrafing, MoveForward);
        }

        protected virtual void UpdateAiTasks()
        {
            if (!IsAlive || !Enabled)
            {
                return;
            }

            // Sensing results are cleared first so visibility is recomputed. Target tasks run
            // before the regular tasks, so those see the current targets.
            EntitySenses.ClearSensingCache();
            TargetTasks.OnUpdateTasks();
            Tasks.OnUpdateTasks();

            // The tasks may kill the mob, so navigation runs only while it is still alive.
            // Navigation, then the move helper, then OnDoJump, then the jump helper.
            if (IsAlive)
            {
                PathNavigate.OnUpdateNavigation();
                MoveHelper.OnUpdate();
                OnDoJump();
                JumpHelper.DoJump();
            }
        }

        /// <summary>
        /// Revenge targets last this many ticks. TicksBeforeReset is the restart value of
        /// TicksLeftBeforeAttackerReset.
        /// </summary>
        private const int LimitRevengeTimer = 100;
        private const int TicksBeforeReset = 100;

        private void AddDropItem(Drop drop, List<pItemStack> loot)
        {
            // A count of 0 adds nothing and skips the chance roll.
            int count = NGUITools.RandomRange(drop.MinStackSize, drop.MaxStackSize);

            if (count > 0)
            {
                // Chance is read as a percentage. A Chance of 25 passes for 25 of the 100 values
                // from Next(0, 100).
                if (_random.Next(0, 100) < drop.Chance)
                {
                    loot.Add(EventServiceFactory.CreatePItemStack(drop.ItemKey.Id, drop.ItemKey.Metadata, count));
                }
            }
        }

        private bool IsOffsetPositionInLiquid(float x, float y, float z)
        {
            // Shifts the bounding box by the offset and returns true only when that box touches no
            // solid block and no liquid.
            var boundingBox = BoundingBox.GetOffsetBoundingBox(x, y, z);
            return !Map.CollidedWithBlocks(boundingBox) && !Map.IsAnyLiquid(boundingBox);
        }

        private void OnDirty()
        {
            _dirty = true;
        }

        private void OnEntityAnimationUpdate()
        {
            if (EntityAnimationUpdate != null)
            {
                EntityAnimationUpdate(this);
            }
        }

        private void SetEntityImpulse(Vector3 direction, float distance = 1.0f)
        {
            // Replaces the motion with direction times sqrt(4·distance·(-g)). The default distance
            // of 1 gives sqrt(4·(-g)).
            distance = MathU.Sqrt(distance * 4.0f * -ToolsService.SetupProtocolSettings.GravityAcceleration);
            Motion = distance * direction;
        }

        private void SetStrafingAndForward(float strafing, float forward)
        {
            MoveStrafing = strafing;
            MoveForward = forward;
        }
    }
}
