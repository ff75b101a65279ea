/*
 * Holds an animal's breeding state as two counters: InLove, started by feeding, and a mate
 * cooldown started after mating. Both count down on ticks while the component is enabled, and both
 * are saved under NBT short tags. Eat, ResetInLove, StartCooldown, SetActive and the tick report
 * hunger and in-love flags through SendBreedingStats. That method builds a map-entity-updated
 * event from the owner's id, position and rotation and hands it to the event service. Initialize
 * must run first, since almost every member reads the owner.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Components;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity.Breeding
{
    public class SingleplayerBreeding : BaseEntityComponent, ISingleplayerBreeding
    {
        private readonly IProcessEventService _processEventService;
        private IAgeableEntity _owner;
        /// <summary>
        /// Ticks left before the entity may fall in love again; stored under the "MateCountdown"
        /// tag.
        /// </summary>
        private short _mateCooldown;

        public SingleplayerBreeding(IProcessEventService processEventService)
        {
            _processEventService = processEventService;
        }

        public bool Enabled { get; private set; }

        public short InLove { get; set; }
        
        /// <summary>
        /// True when the entity is not in love or when the owner is still a child (GrowingAge
        /// positive).
        /// </summary>
        public bool IsHunger => !IsInLove || _owner.Age.GrowingAge > 0;
        
        /// <summary>
        /// A running cooldown blocks love even if InLove is positive.
        /// </summary>
        public bool IsInLove => InLove > 0 && !(_mateCooldown > 0);
        
        public override void Initialize(ILivingEntity owner)
        {
            _owner = (IAgeableEntity)owner;
        }

        public override IList<IReleasable> Release()
        {
            _owner = null;
            return base.Release();
        }

        public bool CanMateWith(IAgeableEntity animal)
        {
            // Both animals must be distinct objects, report the same entity type and both be in
            // love. The casts assume the owner and the partner also implement ISingleplayerEntity.
            return animal != _owner && ((ISingleplayerEntity)animal).EntityType == ((ISingleplayerEntity)_owner).EntityType &&
                   IsInLove && animal.Breeding.IsInLove;
        }

        public bool Eat(ItemStack item)
        {
            bool result = false;

            // Feeding starts love only for an owner whose GrowingAge is exactly zero, so negative
            // ages are refused too. The owner must also not be in love already and have no
            // cooldown running. The 600-tick timer is then reported at once.
            if (_owner.Age.GrowingAge == 0 && InLove <= 0 && _mateCooldown <= 0)
            {
                InLove = 600;
                result = true;

                SendBreedingStats(IsHunger, IsInLove);
            }

            return result;
        }

        public bool IsBreedingItem(ItemStack itemStack)
        {
            // Matches on the item id only; stack count and other item data are not checked.
            return _owner.LuringItems.Contains(itemStack.Item.Id);
        }

        public void LoadFromNbt(NbtCompound compound)
        {
            InLove = compound.Get<NbtShort>("InLove").Value;
            _mateCooldown = compound.Get<NbtShort>("MateCountdown").Value;
        }

        public void ResetInLove()
        {
            // Sends an event only when love was actually active, so repeated calls stay silent.
            if (InLove > 0)
            {
                InLove = 0;
                SendBreedingStats(IsHunger, IsInLove);
            }
        }

        public void SaveToNbt(List<NbtTag> tags)
        {
            tags.Add(new NbtShort("InLove", InLove));
            tags.Add(new NbtShort("MateCountdown", _mateCooldown));
        }

        public void SetActive(bool isActive)
        {
            if (Enabled != isActive)
            {
                Enabled = isActive;
                // On enabling, the hunger flag is always sent. In-love goes out as a second event
                // only while InLove is positive. Disabling sends nothing.
                if (Enabled)
                {
                    SendBreedingStats(IsHunger);
                    if (InLove > 0)
                    {
                        SendBreedingStats(isInLove: IsInLove);
                    }
                }
            }
        }

        public void StartCooldown()
        {
            InLove = 0;
            // Ends love at once and blocks new love for 6000 ticks. The event reports the
            // resulting flags, which are hunger true and in-love false.
            _mateCooldown = 6000;
            SendBreedingStats(IsHunger, IsInLove);
        }

        public void UpdateTick()
        {
            if (!Enabled)
                return;

            if (InLove > 0)
            {
                InLove--;
                // Flags are reported on the tick a counter reaches zero.
                if (InLove <= 0)
                {
                    SendBreedingStats(IsHunger, IsInLove);
                }
            }

            // The cooldown counts down independently of InLove. When it expires only the hunger
            // flag is reported.
            if (_mateCooldown > 0)
            {
                _mateCooldown--;
                if (_mateCooldown <= 0)
                {
                    SendBreedingStats(IsHunger);
                }
            }
        }

        /// <summary>
        /// A null argument leaves that flag out of the event, so a caller can update one flag
        /// without sending the other.
        /// </summary>
        private void SendBreedingStats(bool? isHunger = null, bool? isInLove = null)
        {
            // The event carries the chunk position separately, so the position is converted to
            // chunk-local coordinates.
            Vector3 pos = Chunk.ToLocalPosition(_owner.ChunkPosition, _owner.Position);

            var @event = EventServiceFactory.CreateMapEntityUpdatedEvent(_owner.Id, _owner.SingleplayerEntityType, _owner.ChunkPosition
                , pos, _owner.Rotation.y, _owner.Rotation.x
                , false);

            if (isHunger.HasValue)
            {
                EventServiceFactory.SpecifyHunger(@event, isHunger.Value);
            }

            if (isInLove.HasValue)
            {
                EventServiceFactory.SpecifyIsInLove(@event, isInLove.Value);
            }

            _processEventService.ProcessMapEntityUpdatedEvent(@event);
        }
    }
}
