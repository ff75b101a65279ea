/*
 * Tracks an entity's air supply. Each UpdateTick classifies the block at the given position as
 * water, an overlapping solid block or empty space, then counts ticks to drain oxygen, deal
 * drowning or suffocation damage, or refill. Changes are reported through events:
 * ChangeBreathState for entering or leaving water, ChangeAirLevel with the remaining points, and
 * ChangeHealth with the damage amount. Oxygen is saved in NBT, and drown immunity stops the water
 * checks.
 */
using System;
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Singleplayer.Components;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerBreath : BaseEntityComponent, ISingleplayerBreath
    {
        /// <summary>
        /// Underwater, each of the 10 oxygen points lasts 30 ticks, so a full supply lasts 300
        /// ticks. After that, 2 damage is dealt every 20 ticks. Inside an overlapping block, 1
        /// damage is dealt every 20 ticks.
        /// </summary>
        private const int DamageDurationPerTicks = 20;
        private const int DurationOxygenByLevel = 30;
        private const int MaxOxygenPoints = 10;

        private int _duration;
        private bool _isImmunity;
        private bool _isUnderBlocks;
        private IMap _map;
        private int _respirationLevel;

        public SingleplayerBreath(IMap map)
        {
            _map = map;

            // Every instance starts with a full air supply.
            OxygenPoints = MaxOxygenPoints;
        }

        public event Action<int> ChangeAirLevel;

        public event Action<bool> ChangeBreathState;

        public event Action<int> ChangeHealth;

        public bool IsUnderwater { get; private set; }

        public int OxygenPoints { get; private set; }

        public override void Initialize(ILivingEntity owner)
        {
            base.Initialize(owner);

            // A partial supply, such as one read by LoadFromNbt, puts the entity straight back
            // into the underwater state unless it is immune.
            if (OxygenPoints != MaxOxygenPoints && !_isImmunity)
            {
                AtWater();
            }
        }

        public override IList<IReleasable> Release()
        {
            // Leaves water or blocks first, which refills oxygen and raises the state event while
            // the handlers are still attached.
            AtAir();
            _map = null;

            return base.Release();
        }

        public void AtAir()
        {
            // Nothing happens unless the entity is underwater or under blocks. Leaving refills all
            // oxygen at once and restarts the tick counter.
            if (IsUnderwater || _isUnderBlocks)
            {
                IsUnderwater = false;
                _isUnderBlocks = false;
                OxygenPoints = MaxOxygenPoints;
                _duration = 0;
                OnChangeBreathState(IsUnderwater);
            }
        }

        public void AtWater()
        {
            // Entering water keeps the current oxygen and tick counter, so the supply drains from
            // where it was.
            if (!IsUnderwater)
            {
                IsUnderwater = true;
                _isUnderBlocks = false;
                OnChangeBreathState(IsUnderwater);
            }
        }

        public void LoadFromNbt(NbtCompound compound)
        {
            // The byte is read as stored, with no limit to MaxOxygenPoints.
            OxygenPoints = compound.Get<NbtByte>("Oxygen").Value;
        }

        public void Reset()
        {
            AtAir();
        }

        public void SaveToNbt(List<NbtTag> tags)
        {
            tags.Add(new NbtByte("Oxygen", (byte) OxygenPoints));
        }

        public void SetDrownImmunity(bool isImmunity)
        {
            _isImmunity = isImmunity;

            // Turning immunity on while underwater moves the entity to air, which refills its
            // oxygen.
            if (IsUnderwater && _isImmunity)
            {
                AtAir();
            }
        }

        public void UpdateTick(Vector3i position)
        {
            CheckPosition(position);

            if (IsUnderwater && !_isImmunity)
            {
                _duration++;

                // The early returns mean each tick either deals damage or drains a point, never
                // both.
                if (OxygenPoints == 0 && _duration >= DamageDurationPerTicks)
                {
                    OnChangeHealth(2);
                    _duration = 0;
                    return;
                }

                // Oxygen drops only while it is above 0, because at 0 the damage branch handles
                // the tick.
                if (_duration >= DurationOxygenByLevel)
                {
                    // The event carries the new remaining oxygen count.
                    OxygenPoints--;
                    OnChangeAirLevel(OxygenPoints);
                    _duration = 0;
                    return;
                }
            }
            else if (_isUnderBlocks)
            {
                _duration++;

                if (_duration >= DamageDurationPerTicks)
                {
                    OnChangeHealth(1);
                    _duration = 0;
                }
            }
        }

        private void AtBlock()
        {
            // Unlike AtWater and AtAir, this raises no breath-state event and leaves oxygen
            // unchanged.
            if (!_isUnderBlocks)
            {
                IsUnderwater = false;
                _isUnderBlocks = true;
            }
        }

        private void CheckPosition(Vector3i position)
        {
            var blockData = _map.GetBlockData(position);

            // Stub block data leaves the breath state unchanged for this tick.
            if (blockData.IsStub)
            {
                return;
            }

            if (!_isImmunity)
            {
                // Both still and flowing water count, but only when the entity is not immune and
                // not already underwater.
                if (blockData.Id == (byte) ebId.Water ||
                    blockData.Id == (byte) ebId.WaterFlow)
                {
                    if (!IsUnderwater)
                    {
                        AtWater();
                        return;
                    }
                }
            }

            // An opaque block sets the under-blocks state only when one of its collision boxes
            // overlaps the owner's bounding box. An opaque block that does not overlap still ends
            // the check with no change.
            if (!_isUnderBlocks && blockData.IsOpaque)
            {
                Bounds[] blockBoundingBoxes = _map.GetBlock(blockData.Id).GetCollisionBoundingBoxes(position, blockData.Metadata);

                for (int i = 0; i < blockBoundingBoxes.Length; ++i)
                {
                    if (Owner.BoundingBox.Overlaps(blockBoundingBoxes[i]))
                    {
                        AtBlock();
                        return;
                    }
                }

                return;
            }

            if (IsUnderwater || _isUnderBlocks)
            {
                // The entity leaves water or blocks only at an empty block. Any other block keeps
                // the current state.
                if (blockData.IsEmpty)
                {
                    AtAir();
                }
            }
        }

        private void OnChangeAirLevel(int airLevel)
        {
            // Copying the handler first means the null check and the call see the same delegate.
            var handler = ChangeAirLevel;

            if (handler != null)
            {
                handler(airLevel);
            }
        }

        private void OnChangeBreathState(bool isUnderwater)
        {
            var handler = ChangeBreathState;

            if (handler != null)
            {
                handler(isUnderwater);
            }
        }

        private void OnChangeHealth(int diff)
        {
            var handler = ChangeHealth;

            if (handler != null)
            {
                handler(diff);
            }
        }
    }
}
