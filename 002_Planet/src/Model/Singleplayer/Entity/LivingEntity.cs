/*
 * Base class for island creatures. It keeps health clamped to MaxHealth and works breathing,
 * burning and status effects through components taken from a compositor. The constructor fetches
 * those components, creates the speed, jump, attack and damage modifiers, and subscribes to the
 * breath and burning events. Each tick, OnEntityUpdate advances Breath, and a health change from
 * Breath comes back as drowning damage through DamageEntity. Health, breath, burning and status
 * effects are saved to NBT and loaded back. Release unsubscribes the handlers, disables the
 * components and returns the compositor in the released list.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using LibNbt.Tags;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
    /// <summary>
    /// Системный обьект для каждого сушествующего на острове.
    /// В данном классе устанавливаестя здоровье, дыхание, горение и статусы.
    /// </summary>
    public abstract class LivingEntity : SingleplayerEntity, ILivingEntity
    {
        /// <summary>
        /// Backing field for Health. Reset writes it directly, so that path skips the clamp and
        /// OnHealthsChanged.
        /// </summary>
        private float _health;
        
        #region Properties
        
        /// <summary>
        /// высота ограничивающего прямоугольника для существа.
        /// </summary>
        public override float Height => 1.8f;
        
        /// <summary>
        /// ширина ограничивающего прямоугольника для существа.
        /// </summary>
        public override float Width => 0.6f;
        
        /// <summary>
        /// Starts as a Value built from BaseAttackDamage, which is 0 unless a subclass overrides
        /// it.
        /// </summary>
        public IValue AttackPoints { get; protected set; }
        public ISingleplayerBreath Breath { get; }
        public ISingleplayerBurning Burning { get; }
        
        /// <summary>
        /// Цель существа
        /// </summary>
        public virtual ILivingEntity AttackTarget { get; set; }
        public ICactusCollision CactusCollision { get; }
        public IValue DamageModifier { get; }

        /// <summary>
        /// Максимальное число здоровья
        /// </summary>
        public abstract float MaxHealth { get; }
        
        /// <summary>
        /// Количество здоровья
        /// </summary>
        public float Health
        {
            get => _health;
            set
            {
                // The new value is compared before clamping. At full health 20, setting 20.00005
                // is ignored, but setting 25 still clamps to 20 and calls OnHealthsChanged.
                if (Math.Abs(_health - value) < 0.0001f)
                    return;

                // With MaxHealth 20, setting -3 stores 0, which makes IsAlive false.
                _health = Mathf.Clamp(value, 0, MaxHealth);
                OnHealthsChanged();
            }
        }

        public virtual bool IsAfraidOfSunlight => false;
        
        /// <summary>
        /// Проверка на то что объект жив.
        /// </summary>
        public bool IsAlive => _health > 0;
        /// <summary>
        /// Burning state lives only in the Burning component; this property just forwards reads and
        /// writes to it.
        /// </summary>
        public virtual bool IsBurning
        {
            get { return Burning.IsBurning; }
            set { Burning.IsBurning = value; }
        }
        public virtual bool IsImmuneToFire { get; }
        public IValue JumpHeightModifier { get; }

        /// <summary>
        /// JumpHeightModifier starts at 0, so the default maximum jump height is 1.
        /// </summary>
        public virtual float MaxJumpHeight => 1f + JumpHeightModifier.Result;

        public virtual ILivingEntity RevengeTarget { get; set; }

        /// <summary>
        /// SpeedModifier starts at 1, so Speed equals MoveSpeed until a modifier changes it.
        /// </summary>
        public virtual float Speed => MoveSpeed * SpeedModifier.Result;
        public IValue SpeedModifier { get; }
        public IStatusEffectFactory StatusEffectsFactory { get; }
        public long TicksLeftBeforeAttackerReset { get; protected set; }

        /// <summary>
        /// A dead entity, one with Health of 0, can neither be collided with nor pushed.
        /// </summary>
        public override bool CanBeCollidedWith => Health > 0;
        public override bool CanBePushed => Health > 0;

        protected virtual int BaseAttackDamage => 0;
        protected bool CanDropRareItems => TicksLeftBeforeAttackerReset > 0;
        protected virtual float KnockbackResistance => 0f;

        /// <summary>
        /// Holds the components looked up in the constructor. Release hands it to the caller and
        /// sets this field to null.
        /// </summary>
        protected ILivingEntityCompositor Compositor;

        #endregion Properties
        
        #region Events

        /// <summary>
        /// Срабатывает при изменении горения сущности, передает её идентификатор.
        /// </summary>
        public event Action<long>  BurningStatusChange;
        
        /// <summary>
        /// Arguments are the entity id, the attacker id and the damage type, as passed to
        /// OnReceiveDamage.
        /// </summary>
        public event Action<long, long, pDamageType> ReceiveDamage;
        
        /// <summary>
        /// Срабатывает при какой либо примении статуса.
        /// </summary>
        public event Action<long, pStatusEffects> StatusEffectsUpdated;
        
        #endregion Events

        #region Ctor

        /// <summary>
        /// Breath is initialized before its handlers are attached. Burning gets its handler first,
        /// so a ChangeBurning raised during Burning.Initialize already reaches OnBurningChanged.
        /// </summary>
        protected LivingEntity(IMap map, IToolsService toolsService, ILivingEntityCompositor compositor) : base(map, toolsService)
        {
            Compositor = compositor;
            CactusCollision = Compositor.GetComponent<CactusCollision>();
            Burning = Compositor.GetComponent<SingleplayerBurning>();
            StatusEffectsFactory = Compositor.GetComponent<StatusEffectFactory>();
            Breath = compositor.GetComponent<SingleplayerBreath>();

            SpeedModifier = new Value(1f);
            JumpHeightModifier = new Value(0f);
            JumpHeightModifier.ChangeValue += JumpHeightModifierOnChangeValue;
            AttackPoints = new Value(BaseAttackDamage);
            DamageModifier = new Value(1f);

            Breath.Initialize(this);
            Breath.ChangeBreathState += BreathOnChangeBreathState;
            Breath.ChangeAirLevel += BreathOnChangeAirLevel;
            Breath.ChangeHealth += BreathOnChangeHealth;
            Burning.ChangeBurning += OnBurningChanged;
            Burning.Initialize(this);
        }

        #endregion Ctor
        
        #region Methods

        /// <summary>
        /// Ускоряет entity в заданном направлении
        /// </summary>
        public void AddVelocity(float x, float y, float z)
        {
            // Adds to the current Motion rather than replacing it, so several pushes in one tick
            // add up.
            MovingEntityComponent.Motion += new Vector3(x, y, z);
        }

        public void ApplyEntityCollision(ILivingEntity entity)
        {
            if (entity == null)
                return;
            
            // Only the horizontal offset is used; the vertical difference never affects the push.
            var x = entity.Position.x - Position.x;
            var z = entity.Position.z - Position.z;
            // Uses the larger of the two axis distances, not the Euclidean length.
            var maxDistance = Mathf.Max(Mathf.Abs(x), Mathf.Abs(z));
                
            // Offsets under 0.01 produce no push, which keeps the divisions below away from
            // near-zero values.
            if (maxDistance >= 0.01f)
            {
                // For an offset of x=4, z=0: the square root gives 2, so x becomes 2. num1 is 0.5,
                // so x becomes 1, and after the 0.05 scale each side gets a push of 0.05. For
                // x=0.25: x becomes 0.5, num1 is 2 and is capped to 1, so the push is 0.025.
                maxDistance = Mathf.Sqrt(maxDistance);
                    
                x /= maxDistance;
                z /= maxDistance;
                var num1 = 1.0f / maxDistance;
                    
                if (num1 > 1.0f)
                    num1 = 1.0f;
                    
                x *= num1;
                z *= num1;
                x *= 0.05f;
                z *= 0.05f;

                // Players are never pushed here; only the non-player side or sides receive
                // velocity.
                if (!(this is ISingleplayerPlayer))
                {
                    AddVelocity(-x, 0.0f, -z);
                }

                if (!(entity is ISingleplayerPlayer))
                {
                    entity.AddVelocity(x, 0.0f, z);
                }
            }
        }

        /// <summary>
        /// Применяет статусы выделяемые выстрелом
        /// </summary>
        public void ApplySplashStatusEffects(int metadata, float distance, List<pStatusEffectType> effects)
        {
            foreach (var effect in effects)
            {
                // Processors are looked up by the effect type's string; a type with no splash
                // processor is skipped.
                var splashEffect = StatusEffectsFactory.GetProcessor<ISplashStatusEffect>(effect.FastToString());
                if (splashEffect == null)
                    continue;
                
                // A splash processor that has not been initialized is bound to this entity and
                // activated before the splash is applied.
                if (!splashEffect.IsInit)
                {
                    splashEffect.Initialize(this);
                    splashEffect.SetActive(true);
                }
                
                splashEffect.ApplySplash(metadata, distance);
            }
        }
        
        /// <summary>
        /// Проверка на то, что цель не невидима
        /// </summary>
        public virtual bool CanSeeTarget(ILivingEntity targetEntity)
        {
            // Only invisibility is checked. The lookup's result is used without a null check, and
            // the target is visible exactly when that processor is inactive.
            var isHide = targetEntity.StatusEffectsFactory
                .GetProcessor<InvisibilityStatusEffect>(pStatusEffectType.INVISIBILITY.FastToString())
                .IsActive;
            
            return !isHide;
        }

        public void CollideWithEntity(ILivingEntity entity)
        {
            // Collision is resolved from the other entity's side, with this entity passed as its
            // argument.
            entity.ApplyEntityCollision(this);
        }

        public virtual void EatGrassBonus()
        {
            
        }
        
        /// <summary>
        /// Default gives every block a path weight of 0.
        /// </summary>
        public virtual float GetBlockPathWeight(int x, int y, int z)
        {
            return 0f;
        }

        public Vector3 GetForward()
        {
            // Turns the stored Euler rotation into a world-space forward direction.
            return Quaternion.Euler(Rotation) * Vector3.forward;
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            // Burning is initialized again here, after the base class has applied the new id and
            // position.
            Burning.Initialize(this);
            
            // Each status effect processor is bound to this entity.
            foreach (var statusEffect in StatusEffectsFactory.GetAllProcessors<IStatusEffect>())
            {
                statusEffect.Initialize(this);
            }
        }
        
        public bool IsWithinHomeDistance(int x, int y, int z)
        {
            // Both overloads report every position as within home distance.
            return true;
        }

        public bool IsWithinHomeDistance(Vector3i position)
        {
            return IsWithinHomeDistance(position.X, position.Y, position.Z);
        }

        public void Reset()
        {
            // Restores full health without going through the setter, so OnHealthsChanged is not
            // raised.
            _health = MaxHealth;
            IsBurning = false;
        }
        
        /// <summary>
        /// Подожечь сущность
        /// </summary>
        public void SetBurningTime(float time)
        {
            Burning.SetBurningTime(time);
        }

        public void SetForward(Vector3 forward)
        {
            Rotation = Quaternion.LookRotation(forward).eulerAngles;
        }
        
        public void SetForwardByAngles(Vector3 eulerAgnles)
        {
            Rotation = eulerAgnles;
        }

        public virtual void UpdateStatusEffects()
        {
            // Gathers the models of the enabled processors into one message, skipping nulls, and
            // raises StatusEffectsUpdated with this entity's Id.
            var effects = new pStatusEffects();

            foreach (var processor in StatusEffectsFactory.GetAllProcessors())
            {
                if (!processor.Enable)
                    continue;

                var statusModel = processor.GetStatusEffect();

                if (statusModel != null)
                    effects.status_effects.Add(statusModel);
            }

            OnStatusEffectsUpdated(effects);
        }

        public override IList<IReleasable> Release()
        {
            // Handlers are detached and the burning and status effect components disabled before
            // base.Release. The BurningStatusChange and ReceiveDamage subscribers are cleared here
            // as well.
            JumpHeightModifier.ChangeValue -= JumpHeightModifierOnChangeValue;
            Disable();
            BurningStatusChange = null;
            ReceiveDamage = null;
            var composite = base.Release();

            Breath.ChangeBreathState -= BreathOnChangeBreathState;
            Breath.ChangeAirLevel -= BreathOnChangeAirLevel;
            Breath.ChangeHealth -= BreathOnChangeHealth;
            Burning.ChangeBurning -= OnBurningChanged;
            // The compositor goes into the returned list so the caller releases it along with the
            // entity.
            composite.Add(Compositor);
            Compositor = null;

            // Through the setter this raises OnHealthsChanged unless health is already 0.
            // Afterwards IsAlive is false, so NeedToBeSave returns false and OnEntityUpdate does
            // nothing.
            Health = 0;
            return composite;
        }

        public override void Disable()
        {
            base.Disable();
            Burning.Disable();
            
            // Every processor is deactivated, including ones that were never enabled.
            foreach (var statusEffect in StatusEffectsFactory.GetAllProcessors())
            {
                statusEffect.SetActive(false);
            }
        }

        public override void Enable()
        {
            base.Enable();
            Burning.Enable();
            
            foreach (var statusEffect in StatusEffectsFactory.GetAllProcessors())
            {
                statusEffect.SetActive(true);
            }
            
            // After reactivating every processor, the current effect list is broadcast to
            // subscribers.
            UpdateStatusEffects();
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);
            // Health is stored as a short. Assigning it through the setter clamps it to MaxHealth
            // and raises OnHealthsChanged.
            Health = entityTag.Get<NbtShort>("Health").Value;
            Breath.LoadFromNbt(entityTag);
            Burning.LoadFromNbt(entityTag);

            if (entityTag.Contains<NbtList>("StatusEffects"))
            {
                var tags = entityTag.Get<NbtList>("StatusEffects");

                // Each entry is a compound whose int "Id" is read as a pStatusEffectType. Ids with
                // no matching processor are skipped, and a processor is loaded before it is bound
                // to this entity.
                for (var i = 0; i < tags.Tags.Count; i++)
                {
                    var compaund = tags.Tags[i] as NbtCompound;
                    var effectType = (pStatusEffectType) compaund.Get<NbtInt>("Id").Value;
                    var statusEffect = StatusEffectsFactory.GetProcessor<IStatusEffect>(effectType.FastToString());
                    
                    if (statusEffect != null)
                    {
                        statusEffect.LoadFromNBT(compaund);
                        statusEffect.Initialize(this);
                    }
                }
            }
        }

        /// <summary>
        /// Only living entities are written when the map is saved.
        /// </summary>
        public override bool NeedToBeSave()
        {
            return IsAlive;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);
            // The cast truncates: health 7.6 is saved as 7.
            nbtCompound.Tags.Add(new NbtShort("Health", (short) Health));
            Breath.SaveToNbt(nbtCompound.Tags);
            Burning.SaveToNbt(nbtCompound.Tags);

            var effects = StatusEffectsFactory.GetAllProcessors<IStatusEffect>();
            // The StatusEffects list is written even when no processor adds an entry, so
            // LoadEntity finds the tag.
            var effectsTag = new NbtList("StatusEffects", new List<NbtTag>(), NbtTagType.Compound);

            foreach (var statusEffects in effects)
            {
                statusEffects.SaveToNBT(effectsTag.Tags);
            }
            
            nbtCompound.Tags.Add(effectsTag);
        }
        
        protected virtual void BreathOnChangeAirLevel(int airLevel)
        {
        }

        protected virtual void BreathOnChangeBreathState(bool isUnderwater)
        {
        }

        private void BreathOnChangeHealth(int diff)
        {
            // Breath reports its health change as drowning damage with no attacker.
            DamageEntity(diff, pDamageType.DROWN, null);
        }

        protected virtual void JumpHeightModifierOnChangeValue()
        {
        }
        
        protected void OnStatusEffectsUpdated(pStatusEffects effects)
        {
            StatusEffectsUpdated?.Invoke(Id, effects);
        }

        protected virtual void OnHealthsChanged()
        {
        }

        protected virtual void OnBurningChanged()
        {
            BurningStatusChange?.Invoke(Id);
        }

        protected override void OnEntityUpdate()
        {
            // Dead, disabled or pending-removal entities skip both the base update and breathing.
            if (!IsAlive || !Enabled || IsNeedToRemove)
                return;

            base.OnEntityUpdate();
            // Breath is checked at head height. At y=64.3 with Height 1.8, the block checked is at
            // (int)66.1, which is 66.
            Breath.UpdateTick(new Vector3i(Position3I.X, (int) (Position.y + Height), Position3I.Z));
        }

        protected virtual void OnReceiveDamage(long id, long attackerId, pDamageType type)
        {
            ReceiveDamage?.Invoke(id, attackerId,type);
        }
        #endregion
    }
}
