/*
 * Survival-mode singleplayer player that adds health loss, hunger, absorption, armor, elytra wear,
 * bed spawn points and respawning on top of the shared player base. Incoming damage goes through
 * DamageEntity, which applies armor and absorption (except for falls) and scales the result by
 * DamageModifier. DamageEntity also destroys the player when health reaches zero, and the hunger
 * component feeds back into health through HungerOnChangeHealth. Respawn clears the player's state
 * and moves it to the bed or default spawn, waiting for the spawn chunk if that chunk is still a
 * stub. Absorption, burning and the spawn point are saved to and restored from NBT along with the
 * hunger data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Controller;
using Planet.Enums.Thread;
using Planet.Model.Singleplayer.Food;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Service.Singleplayer;
using Planet.Service.ChunkContent;
using Planet.Service.Singleplayer.Components;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.Service.Tools;
using Planet.Service.Network;
using UnityEngine;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity.Player
{
    public class SurvivalSingleplayerPlayer : SingleplayerPlayer, ISurvivalSingleplayerPlayer
    {
        /// <summary>
        /// Armor total at which no new damage gets through: ApplyArmorCalculations lets 25 minus
        /// the total armor, out of 25, of each hit pass.
        /// </summary>
        private const int MaxArmorValue = 25;
        /// <summary>
        /// Shifts the corrected spawn position by half a unit on every axis before it is applied in
        /// CorrectPosition.
        /// </summary>
        private readonly Vector3 _positionOffset = new Vector3(0.5f, 0.5f, 0.5f);
        private readonly ISingleplayerHunger _hunger;
        private readonly IThreadController _threadController;
        private float _absorption;
        private IBedService _bedService;
        /// <summary>
        /// Remainder, out of 25, left from the last armor division, added to the next hit so
        /// fractional damage is not lost.
        /// </summary>
        private int _carryoverDamage;
        /// <summary>
        /// Counts consecutive updates with the elytra activated and is reset to 0 whenever it is
        /// not; it drives chestplate wear every 20th update.
        /// </summary>
        private int _elytraDamageCounter;

        public event Action Respawned;

        /// <summary>
        /// Every assignment sends a player update carrying the value truncated to int, including
        /// the assignments made while loading and inside ApplyArmorCalculations.
        /// </summary>
        public float Absorption
        {
            get { return _absorption; }
            set
            {
                _absorption = value;
                pPlayer playerInfo = EventServiceFactory.CreatePlayerInfo();
                playerInfo.absorption = (int)_absorption;
                ProcessEventService.ProcessMyPlayerUpdatedEvent(playerInfo);
            }
        }

        public ISingleplayerHunger Hunger
        {
            get { return _hunger; }
        }

        public SurvivalSingleplayerPlayer(IPlayer player, IMap map, IToolsService toolsService, IProcessEventService processEventService,
            IChunkContentProvider chunkContentProvider, IBedService bedService, ILivingEntityCompositor compositor, IThreadController threadController)
            : base(player, map, toolsService, processEventService, chunkContentProvider, compositor)
        {
            // The hunger component comes from the compositor, and ChangeHealth is subscribed
            // before Initialize so the handler is attached from the start.
            _hunger = Compositor.GetComponent<SingleplayerHunger>();
            Hunger.ChangeHealth += HungerOnChangeHealth;
            Hunger.Initialize(this);

            _bedService = bedService;
            _threadController = threadController;
            // The bed service is bound to this player here and handed back to the caller in
            // Release.
            _bedService.Initialize(this);
        }

        public override void SetPositionAndBounds(Vector3 position)
        {
            // The distance is taken from the position held before the base call moves the player,
            // so it is the length of this step.
            Hunger.Moved((Position - position).magnitude); //should be only position without rotation
            base.SetPositionAndBounds(position);
        }

        public override IList<IReleasable> Release()
        {
            IList<IReleasable> releasables = base.Release();

            // The caller now owns the bed service and the field is cleared, so CorrectPosition
            // with a saved spawn point cannot run after Release.
            releasables.Add(_bedService);
            _bedService = null;

            return releasables;
        }

        /// <summary>
        /// A positive diff heals exactly one point (not diff points), up to MaxHealth, and reports
        /// the new health. A zero or negative diff is applied as starvation damage of -diff, but
        /// only while health is above 1.
        /// </summary>
        private void HungerOnChangeHealth(int diff)
        {
            if (diff > 0 && Health < MaxHealth)
            {
                Health = (short)MathU.Clamp(Health + 1, 0, MaxHealth);
                ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer { health = (int)Health });
            }
            if (diff <= 0 && Health > 1)
                DamageEntity(diff*-1, pDamageType.STARVE);
        }

        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            if (!IsAlive || IsGodMode) return;

            // Fall damage skips armor and absorption; everything else goes through
            // ApplyArmorCalculations. The result is scaled by DamageModifier.Result and truncated,
            // e.g. 3 × 1.5 = 4.5 becomes 4.
            int sauronDamage = (int) ((type == pDamageType.FALL ? damage : ApplyArmorCalculations(damage))*DamageModifier.Result);
            // Health never drops below 0.
            Health = (short) MathU.Max(0, Health - sauronDamage);

            Hunger.Punch();

            long? sourceId = null;
            // Damage that is self-inflicted or has no source leaves the revenge target untouched
            // and reports no attacker.
            if (source != null && !ReferenceEquals(source, this))
            {
                var entity = source as ILivingEntity;
                // Being hit by a burning living entity sets this player on fire.
                if (entity != null && entity.IsBurning)
                {
                    IsBurning = true;
                }
                RevengeTarget = entity;
                // The revenge target is kept for 100 updates; OnEntityUpdate counts this down and
                // clears the target at zero.
                TicksLeftBeforeAttackerReset = 100L;

                sourceId = source.Id;
            }

            OnDamagePlayer(sourceId, type);

            if (Health <= 0)
            {
                Breath.Reset(); //bye-bye
                Hunger.Reset();
                // With no attacker, long.MinValue is passed as the killer id.
                OnDestroy(sourceId ?? long.MinValue);
            }
        }

        /// <summary>
        /// Worked example with 10 armor, 6 damage, no carryover and 2 absorption: 15 points get
        /// through, so newDamage = 90, damage = 3 and 15 carries over to the next hit. Absorption
        /// then drops to 0, and the returned damage is 3 - 2 = 1. Armor is worn by the raw incoming
        /// damage, before any reduction.
        /// </summary>
        private float ApplyArmorCalculations(float damage)
        {
            //reference - http://minecraft.gamepedia.com/Damage
            int usedArmorPoints = MaxArmorValue - SingleplayerInventory.TotalArmorValue;
            float newDamage = damage * usedArmorPoints + _carryoverDamage;

            //recalculate damage
            SingleplayerInventory.DamageArmor((int)damage);
            // The quotient is truncated (90 / 25 = 3.6 becomes 3), and the remainder is kept for
            // the next call.
            damage = (short)(newDamage / 25);
            _carryoverDamage = (int) (newDamage % 25);

            // Save a copy of the current players absorption (AKA 'saturation' or 'stamina')
            float tmpAbsorption = Absorption;
            // Reduce damage taken by the players 'absorption' value
            Absorption = MathU.Clamp(Absorption - damage, 0, 20);
            // Uses the absorption held before the reduction; the result stays between 0 and
            // MaxHealth.
            damage = MathU.Clamp((damage - ((float)tmpAbsorption)), 0, MaxHealth);

            return damage;
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);
            Hunger.LoadFromNbt(entityTag);
            // Absorption and Fire are read without a presence check, unlike SpawnPos.
            Absorption = entityTag.Get<NbtShort>("Absorption").Value;
            IsBurning = entityTag.Get<NbtByte>("Fire").Value == 1;

            // A spawn position is restored only when a SpawnPos list exists, read as three floats
            // x, y, z; otherwise SpawnPosition keeps its current value.
            if (entityTag.Tags.Exists(t => t.Query<NbtList>("/SpawnPos") != null))
            {
                var spawnTag = entityTag.Get<NbtList>("SpawnPos");
                var x = spawnTag.Get<NbtFloat>(0).Value;
                var y = spawnTag.Get<NbtFloat>(1).Value;
                var z = spawnTag.Get<NbtFloat>(2).Value;
                SpawnPosition = new Vector3(x, y, z);
            }
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);
            // Mirrors LoadEntity: absorption is truncated to short, burning is stored as 1 or 0,
            // and SpawnPos is written only when a spawn point is set.
            nbtCompound.Tags.Add(new NbtShort("Absorption", (short)Absorption));
            nbtCompound.Tags.Add(new NbtByte("Fire", (byte) (IsBurning ? 1 : 0)));
            Hunger.SaveToNbt(nbtCompound.Tags);

            if (SpawnPosition.HasValue)
            {
                Vector3 vector3 = SpawnPosition.Value;
                nbtCompound.Tags.Add(new NbtList("SpawnPos", CreateFloatNbtList(vector3.x, vector3.y, vector3.z).Tags, NbtTagType.Float));
            }
        }

        /// <summary>
        /// The hunger component is fed first, then the effects are handled. Null means no effects
        /// to apply, and an empty list resets every status effect processor and refreshes effects.
        /// Each listed type gets its eat processor, which is initialised and activated on first
        /// use.
        /// </summary>
        public void Eat(short id, short itemDamage, List<pStatusEffectType> effects)
        {
            Hunger.Eat(id);

            if (effects == null)
                return;

            if (effects.Count == 0)
            {
                foreach (IStatusEffect statusEffect in StatusEffectsFactory.GetAllProcessors())
                    statusEffect.Reset();

                UpdateStatusEffects();
            }
            else
            {
                foreach (pStatusEffectType effectType in effects)
                {
                    var eatStatusEffect = StatusEffectsFactory.GetProcessor<IEatStatusEffect>(effectType.FastToString());
                
                    if (!eatStatusEffect.IsInit)
                    {
                        eatStatusEffect.Initialize(this);
                        eatStatusEffect.SetActive(true);   
                    }

                    eatStatusEffect.Eat(id, itemDamage);
                }
            }
        }

        /// <summary>
        /// Attached by Respawn while the spawn chunk is still a stub. When that chunk is set, it
        /// moves the player with a position event and unsubscribes, so it acts only once.
        /// </summary>
        private void OnChunkCreated(IChunk chunk)
        {
            if (chunk.Position == Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(CurrentSpawnPosition)))
            {
                CorrectPosition(true);
                ChunkContentProvider.ChunkSet -= OnChunkCreated;
            }
        }

        protected override void BreathOnChangeAirLevel(int airLevel)
        {
            pPlayer playerInfo = EventServiceFactory.CreatePlayerInfo();
            playerInfo.oxygen_points = airLevel;
            ProcessEventService.ProcessMyPlayerUpdatedEvent(playerInfo);
        }

        /// <summary>
        /// Sends the current oxygen points whenever the underwater state flips, not the state
        /// itself.
        /// </summary>
        protected override void BreathOnChangeBreathState(bool isUnderwater)
        {
            pPlayer playerInfo = EventServiceFactory.CreatePlayerInfo();
            playerInfo.oxygen_points = Breath.OxygenPoints;
            ProcessEventService.ProcessMyPlayerUpdatedEvent(playerInfo);
        }

        protected override void OnEntityUpdate()
        {
            base.OnEntityUpdate();

            CheckElytraDamage();

            // A dead target is dropped at once; otherwise the countdown set in DamageEntity clears
            // it on reaching zero. The countdown only runs while a target is held.
            if (RevengeTarget != null)
            {
                if (!RevengeTarget.IsAlive)
                    RevengeTarget = null;

                if (TicksLeftBeforeAttackerReset > 0)
                {
                    TicksLeftBeforeAttackerReset--;

                    if (TicksLeftBeforeAttackerReset == 0)
                        RevengeTarget = null;
                }
            }
        }

        private void CheckElytraDamage()
        {
            // The counter keeps rising on the ground too, but wear is only applied while airborne.
            _elytraDamageCounter = !Player.IsElytraActivated ? 0 : _elytraDamageCounter + 1;

            if (!Player.IsElytraActivated || Player.IsGrounded)
                return;

            // Armor slots are numbered after the main inventory, so the chestplate at armor index
            // 1 is reported as slot MaxInventorySize + 1.
            int startIndex = SingleplayerInventory.InventoryController.Inventory.MaxInventorySize;
            ItemStack chestplate = SingleplayerInventory.ArmorInventory[1];

            // Wear stops one point short of MaxDurability. Otherwise it applies once every 20
            // gliding updates, when the counter reaches 19, 39, 59 and so on.
            if (chestplate.ItemDamage >= chestplate.MaxDurability - 1 || ((_elytraDamageCounter + 1) % 20) != 0)
                return;
            
            chestplate.DamageItem(1);
            ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> { startIndex + 1 }, new List<pItemStack> { EventServiceFactory.CreatePItemStack(chestplate) }, false);
        }

        /// <summary>
        /// If the spawn chunk is still a stub, placement waits for OnChunkCreated and null is
        /// returned. Otherwise the new position is returned without an event. Respawned is raised
        /// in both cases, so on the deferred path it fires before the player moves.
        /// </summary>
        public Vector3? Respawn()
        {
            Vector3? position = null;
            Reset();
            SingleplayerInventory.Clear();

            Vector2i chunk = Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(CurrentSpawnPosition));
            if (Map.GetChunk(chunk).IsStub)
                ChunkContentProvider.ChunkSet += OnChunkCreated;
            else
                position = CorrectPosition(false);

            OnRespawn();
            return position;
        }

        private Vector3? CorrectPosition(bool sendEvent)
        {
            // A saved spawn point is resolved through the bed service; without one, the default
            // spawn is corrected instead.
            Vector3 newPosition = (SpawnPosition == null ? GetCorrectedPosition(DefaultSpawnPosition) : _bedService.GetCorrectedSpawnPosition()) + _positionOffset;

            SetPositionAndBounds(newPosition);

            Vector3 localPosition = Chunk.ToLocalPosition(newPosition);

            // The immediate path in Respawn gets the position back instead of an event.
            if(!sendEvent)
                return newPosition;
            // The position event is queued on the main thread. ChunkPosition and Rotation are read
            // when the task runs, while the local position is fixed now. Pitch and yaw are scaled
            // by the same factor and truncated to int.
            _threadController.AddTaskToMainThread(() => ProcessEventService.ProcessPositionChangedEvent(new pMapPosition
                                                    {
                                                        chunk_position = new pChunkPosition
                                                        {
                                                            x = ChunkPosition.X,
                                                            z = ChunkPosition.Z
                                                        },
                                                        pitch = (int)(Rotation.x * 0.71147174f),
                                                        yaw = (int)(Rotation.y * 0.71147174f),
                                                        x = localPosition.x,
                                                        y = localPosition.y,
                                                        z = localPosition.z
                                                    }), false, TaskType.Default);
            return newPosition;
        }

        private void OnRespawn()
        {
            if (Respawned != null)
                Respawned();
        }
    }
}
