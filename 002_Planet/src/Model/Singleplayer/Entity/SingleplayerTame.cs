/*
 * A component attached to a tameable entity that records who tamed it. It tells the rest of the
 * game through a map-entity-updated event and raises TameStateChanged. Initialize has to run
 * first, because the other methods read the tameable entity set there. Release clears every
 * reference, after which the component cannot be used.
 */
using System;
using System.Collections.Generic;
using LibNbt;
using LibNbt.Tags;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Extensions;
using Factory = Zenjector.Factory;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerTame : BaseEntityComponent, ISingleplayerTame
    {
        private IEntityPhysicsService _entityPhysicsService;
        /// <summary>
        /// The entity being tamed, as opposed to MobOwner, which is the one that tamed it.
        /// </summary>
        private ITameableEntity _owner;
        private IProcessEventService _processEventService;

        public event Action TameStateChanged;

        public bool IsTamed => MobOwner != null;
        public ILivingEntity MobOwner { get; private set; }

        public SingleplayerTame(IEntityPhysicsService entityPhysicsService, IProcessEventService processEventService)
        {
            _entityPhysicsService = entityPhysicsService;
            _processEventService = processEventService;
        }

        public override void Initialize(ILivingEntity owner)
        {
            // The cast throws if the entity is not an ITameableEntity.
            _owner = (ITameableEntity) owner;
        }

        public override IList<Zenjector.Interface.IReleasable> Release()
        {
            _owner = null;
            _entityPhysicsService = null;
            _processEventService = null;
            MobOwner = null;
            
            return base.Release();
        }

        public bool IsTamingItem(ItemStack currentItem)
        {
            // Compares only the item id against the entity's TamingItems; currentItem and its Item
            // have to be non-null.
            return _owner.TamingItems.Contains(currentItem.Item.Id);
        }

        public void LoadFromNbt(NbtCompound compound)
        {
            if (compound.Get<NbtByte>("IsTamed").Value == 1)
            {
                // Only the tamed flag is saved, not the tamer, so a reloaded tamed entity is
                // always assigned to the current player entity.
                Tame(_entityPhysicsService.PlayerEntity);
            }
        }

        public void SaveToNbt(List<NbtTag> tags)
        {
            tags.Add(new NbtByte("IsTamed", (byte) (IsTamed ? 1 : 0)));
        }

        public void Tame(ILivingEntity owner, bool replaceSkin = false)
        {
            MobOwner = owner;

            // The event position is sent as chunk coordinates plus coordinates local to that
            // chunk.
            var localPosition = Model.Map.Chunk.ToLocalPosition(_owner.Position);
            var updatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(_owner.Id, _owner.EntityType.ToPType(), _owner.ChunkPosition, localPosition, _owner.Rotation.y,
                _owner.Rotation.x, false, 0);

            // The skin is swapped before SpecifySkin so the event carries the tamed skin.
            if (replaceSkin)
            {
                _owner.SkinId = _owner.TameSkinId;
            }
            
            EventServiceFactory.SpecifyTameOwner(updatedEvent, _owner);
            EventServiceFactory.SpecifySkin(updatedEvent, _owner.SkinId);
            _processEventService.ProcessMapEntityUpdatedEvent(updatedEvent);
            
            // Raised after the event is processed and MobOwner is set, so listeners already see
            // IsTamed as true.
            OnTameStateChanged();
        }

        private void OnTameStateChanged()
        {
            TameStateChanged?.Invoke();
        }
    }
}
