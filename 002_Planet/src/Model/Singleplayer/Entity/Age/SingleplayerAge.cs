/*
 * Counts down a growing timer for an ageable entity and tells the owner when it matures. While
 * enabled, each tick lowers GrowingAge, and IsChild stays true as long as the value is positive.
 * When the value reaches zero the owner's GrowingUp runs, and the updated-entity event the owner
 * builds is passed to the event service. Initialize must run before the countdown can finish,
 * because it sets the owner.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Components;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity.Age
{
    public class SingleplayerAge : BaseEntityComponent, ISingleplayerAge
    {
        private IAgeableEntity _owner;
        private IProcessEventService _processEventService;

        public SingleplayerAge(IProcessEventService processEventService)
        {
            _processEventService = processEventService;
        }

        public bool Enabled { get; private set; }

        public int GrowingAge { get; set; }

        public bool IsChild => GrowingAge > 0;

        public override void Initialize(ILivingEntity entity)
        {
            _owner = (IAgeableEntity)entity;
        }

        public override IList<IReleasable> Release()
        {
            _processEventService = null;
            return base.Release();
        }

        public void LoadFromNbt(NbtCompound compound)
        {
            // Reads the same "GrowingAge" int tag name that SaveToNbt writes.
            GrowingAge = compound.Get<NbtInt>("GrowingAge").Value;
        }

        public void SaveToNbt(List<NbtTag> tags)
        {
            tags.Add(new NbtInt("GrowingAge", GrowingAge));
        }

        public void SetActive(bool isActive)
        {
            Enabled = isActive;
        }

        /// <summary>
        /// Nothing happens until SetActive(true), so a loaded entity keeps its stored age until it
        /// is activated.
        /// </summary>
        public void UpdateTick()
        {
            if (!Enabled)
                return;

            if (GrowingAge > 0)
            {
                GrowingAge--;
                // Only the tick that takes a positive value down to zero triggers maturity, for
                // example from 1 to 0. After that the outer check fails, so GrowingUp and the
                // event run once per countdown.
                if (GrowingAge <= 0)
                {
                    _owner.GrowingUp();
                    SendMaturity(_owner.CreateUpdatedEvent());
                }
            }
        }

        private void SendMaturity(MapEntityUpdatedEvent @event)
        {
            _processEventService.ProcessMapEntityUpdatedEvent(@event);
        }
    }
}
