/*
 * Abstract base for mobs that can be tamed, made to stay and leashed, built on the ageable entity.
 * It takes its tame component from the compositor. In Initialize it binds that component, re-runs
 * SetupTamedAI whenever the tame state changes, then builds survival or creative AI according to
 * the game mode. The tame data and the staying flag are persisted to NBT, and taking damage makes
 * a staying mob stand up.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Tools;
using Planet.Service.Singleplayer.Components;
using Planet.Model.Map;
using UnityEngine;
using protocol;

namespace Planet.Model.Singleplayer.Entity
{
    public abstract class TameableEntity : AgeableEntity, ITameableEntity
    {
        public bool IsLeashed { get; set; }

        private bool _isStaying;
        public virtual bool IsStaying
        {
            get
            {
                return _isStaying;
            }
            set
            {
                _isStaying = value;
            }
        }

        public ISingleplayerTame Tame
        {
            get;
            private set;
        }

        /// <summary>
        /// Builds a new set on every read containing only item id 0; subclasses override it to list
        /// their own taming items.
        /// </summary>
        public virtual HashSet<short> TamingItems
        {
            get
            {
                HashSet<short> tamingItems = new HashSet<short>();

                tamingItems.Add(0);

                return tamingItems;
            }
        }

        public abstract byte TameSkinId
        {
            get;
        }

        protected TameableEntity(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor)
            : base(map, toolsService, mobAiTaskFactory, compositor)
        {

            Tame = Compositor.GetComponent<SingleplayerTame>();

        }

        public override MapEntityUpdatedEvent CreateUpdatedEvent()
        {
            MapEntityUpdatedEvent @event = base.CreateUpdatedEvent();

            EventServiceFactory.SpecifyTameOwner(@event, this);

            return @event;
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);

            Tame.Initialize(this);
            Tame.TameStateChanged += TameOnActionTameStateChanged;

            // SetupTamedAI runs once here for the current state and again on every
            // TameStateChanged.
            SetupTamedAI();

            InitializeAI(isSurvival);
        }

        protected abstract void InitCreativeAI();

        protected abstract void InitSurvivalAI();

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);
            // Binds the tame component before reading its data, so loading does not depend on
            // Initialize having run.
            Tame.Initialize(this);
            Tame.LoadFromNbt(entityTag);
            // Sets the field directly, bypassing any overridden IsStaying setter; InitializeAI
            // later reassigns it through the property.
            _isStaying = entityTag.Get<NbtByte>("IsSitting").Value == 1;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);
            Tame.SaveToNbt(nbtCompound.Tags);
            nbtCompound.Tags.Add(new NbtByte("IsSitting", (byte)(_isStaying ? 1 : 0)));
        }

        public void SetTame(ITameableEntity entity)
        {
            // Copies the other entity's owner onto this entity's tame component.
            Tame.Tame(entity.Tame.MobOwner, false);
        }

        private void TameOnActionTameStateChanged()
        {
            SetupTamedAI();
        }

        protected void InitializeAI(bool isSurvival)
        {
            if (isSurvival)
                InitSurvivalAI();
            else
                InitCreativeAI();
            
            // Pushes the stored flag through the virtual setter after the AI is set up, so
            // overrides of IsStaying can act on it.
            IsStaying = _isStaying;
        }

        protected override void OnReceiveDamage(long id, long attackerId, pDamageType type)
        {
            // Any damage makes a staying entity stand up before the base handling runs.
            if (IsStaying)
            {
                IsStaying = false;
            }

            base.OnReceiveDamage(id, attackerId, type);
        }

        public virtual bool ShouldAttackEntity(ILivingEntity target)
        {
            // The default allows attacking any target; subclasses can narrow this.
            return true;
        }

        protected virtual void SetupTamedAI()
        {
        }

        public virtual void ToggleStaying()
        {
            IsStaying = !IsStaying;
        }
    }
}
