/*
 * Base for the singleplayer player entity. It mirrors changes to burning, health, speed, jump
 * height, position and status effects to the event service as player-updated or position-changed
 * events. It saves and loads the default spawn point, selected slot and inventory in NBT. The
 * constructor takes the inventory from the compositor and reuses the IPlayer's moving component.
 * It also fills health to the maximum and subscribes to speed-modifier changes, which Release
 * unsubscribes. Initialize must be called to bind burning, cactus collision and every
 * status-effect processor to this player. Each update tick then runs cactus collision, breath and
 * the position-change check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Inventory;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.ChunkContent;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity.Player
{
    public abstract class SingleplayerPlayer : LivingEntity, ISingleplayerPlayer
    {
        private readonly ISingleplayerInventory _inventory;
        protected readonly IProcessEventService ProcessEventService;
        protected IChunkContentProvider ChunkContentProvider;
        protected IPlayer Player;

        protected override int BaseAttackDamage => 1;

        public Vector3? SpawnPosition { get; set; }

        /// <summary>
        /// Raised only through OnDamagePlayer, with an optional source id and the damage type.
        /// </summary>
        public event Action<long?, pDamageType> DamagePlayer;

        protected SingleplayerPlayer(IPlayer player, IMap map, IToolsService toolsService, IProcessEventService processEventService,
            IChunkContentProvider chunkContentProvider, ILivingEntityCompositor compositor) : base(map, toolsService, compositor)
        {
            Player = player;

            // Fetched by the concrete SingleplayerInventory type, so the compositor must already
            // hold that component when the player is built.
            _inventory = ((ICompositor)Compositor).GetComponent<SingleplayerInventory>();
            ProcessEventService = processEventService;

            ChunkContentProvider = chunkContentProvider;

            Health = MaxHealth;

            SpeedModifier.ChangeValue += SpeedModifierOnChangeValue;

            // The movement component is shared with the IPlayer, so both objects move through the
            // same instance.
            MovingEntityComponent = player.MovingEntityComponent;
        }

        public override bool IsBurning
        {
            get => base.IsBurning;
            set
            {
                // An event is sent only when the value really changes; setting the same value
                // again does nothing.
                if (base.IsBurning != value)
                {
                    base.IsBurning = value;

                    pPlayer eventData = new pPlayer
                    {
                        is_burning = value,
                    };

                    ProcessEventService.ProcessMyPlayerUpdatedEvent(eventData);
                }
            }
        }

        public override float MaxHealth => 20;

        public override float MaxJumpHeight => base.MaxJumpHeight + 0.1f;

        /// <summary>
        /// For example, a modifier result of 1.5 gives 6.28 × 1.5 = 9.42.
        /// </summary>
        public override float Speed => 6.28f * SpeedModifier.Result;

        public override EntityType EntityType => EntityType.Player;

        /// <summary>
        /// A set SpawnPosition wins over the default; clearing it to null falls back to
        /// DefaultSpawnPosition.
        /// </summary>
        public Vector3 CurrentSpawnPosition => SpawnPosition ?? DefaultSpawnPosition;

        public Vector3 DefaultSpawnPosition { get; set; }

        public List<int> HotBar
        {
            // Builds a new list on each read, so changing the returned list does not touch the
            // inventory.
            get
            {
                List<int> hotBar = new List<int>();
                for (int i = 0; i < SingleplayerInventory.HotBar.Length; i++)
                {
                    hotBar.Add(SingleplayerInventory.HotBar[i]);
                }
                return hotBar;
            }
        }

        public pInventory Inventory
        {
            get
            {
                // Every slot of the main inventory is converted first, then the armor slots, so
                // the protocol list keeps that order.
                List<pItemStack> inventoryItems = new List<pItemStack>();
                AddItemsToInventory(SingleplayerInventory.MainInventory, inventoryItems);
                AddItemsToInventory(SingleplayerInventory.ArmorInventory, inventoryItems);
                pInventory pInventory = new pInventory();
                pInventory.item_stacks.AddRange(inventoryItems);
                return pInventory;
            }
        }

        public bool IsGodMode { get; set; }

        public ISingleplayerInventory SingleplayerInventory => _inventory;

        public override void UpdateStatusEffects()
        {
            // One player-info event is built. SpecifyStatusEffect is called once without an effect
            // before the loop, then once for each enabled processor that returns a non-null
            // effect. The event is sent even when no effect was added.
            List<IStatusEffect> allStatusEffects = StatusEffectsFactory.GetAllProcessors();
            pPlayer playerInfo = EventServiceFactory.CreatePlayerInfo();
            EventServiceFactory.SpecifyStatusEffect(playerInfo);
            foreach (IStatusEffect statusEffect in allStatusEffects)
            {
                if (!statusEffect.Enable)
                    continue;

                pStatusEffect stasusEffectProgressEvent = statusEffect.GetStatusEffect();
                if (stasusEffectProgressEvent != null)
                {
                    EventServiceFactory.SpecifyStatusEffect(playerInfo, stasusEffectProgressEvent);
                }
            }

            ProcessEventService.ProcessMyPlayerUpdatedEvent(playerInfo);
        }

        public override IList<IReleasable> Release()
        {
            // The inventory is cleared and the speed handler detached before base release. The
            // chunk content provider is then appended to the releasables returned by the base and
            // the field is cleared.
            SingleplayerInventory.Clear();

            SpeedModifier.ChangeValue -= SpeedModifierOnChangeValue;

            IList<IReleasable> releasables = base.Release();

            releasables.Add(ChunkContentProvider);
            ChunkContentProvider = null;

            return releasables;
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);

            // Reads three floats in x, y, z order, matching the list that WriteEntity writes.
            NbtList defaultSpawnPosNbt = entityTag.Get<NbtList>("DefaultSpawnPos");
            float defaultSpawnX = defaultSpawnPosNbt.Get<NbtFloat>(0).Value;
            float defaultSpawnY = defaultSpawnPosNbt.Get<NbtFloat>(1).Value;
            float defaultSpawnZ = defaultSpawnPosNbt.Get<NbtFloat>(2).Value;
            DefaultSpawnPosition = new Vector3(defaultSpawnX, defaultSpawnY, defaultSpawnZ);

            // Selected slot and inventory are optional. When a tag is absent, the inventory keeps
            // whatever it already holds.
            if (entityTag.Contains<NbtInt>("/SelectedItemSlot"))
            {
                SingleplayerInventory.CurrentInventorySlot = entityTag.Get<NbtInt>("SelectedItemSlot").Value;
            }

            if (entityTag.Contains<NbtList>("/Inventory"))
            {
                NbtList inventory = entityTag.Get<NbtList>("Inventory");
                SingleplayerInventory.ReadFromNbtFile(inventory);
            }
        }

        public override void SetPosition(Vector3 worldPosition)
        {
            base.SetPosition(worldPosition);

            // The event carries the chunk separately, so the world position is converted to
            // chunk-local coordinates. ChunkPosition is read after base.SetPosition has run.
            Vector3 localPos = Chunk.ToLocalPosition(worldPosition);

            pMapPosition eventData = new pMapPosition
            {
                chunk_position = new pChunkPosition
                {
                    x = ChunkPosition.X,
                    z = ChunkPosition.Z
                },
                pitch = (int)(Rotation.x * 0.71147174f),
                yaw = (int)(Rotation.y * 0.71147174f),
                x = localPos.x,
                y = localPos.y,
                z = localPos.z
            };

            ProcessEventService.ProcessPositionChangedEvent(eventData);
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);

            Vector3 defaultSpawnPos = DefaultSpawnPosition;
            // The helper builds unnamed float tags; their tags are moved into a named list
            // declared as Float type.
            nbtCompound.Tags.Add(new NbtList("DefaultSpawnPos", CreateFloatNbtList(new[]
                    {defaultSpawnPos.x, defaultSpawnPos.y, defaultSpawnPos.z}).Tags, NbtTagType.Float));
            nbtCompound.Tags.Add(new NbtInt("SelectedItemSlot", SingleplayerInventory.CurrentInventorySlot));
            NbtList inventory = new NbtList("Inventory", new List<NbtTag>());
            SingleplayerInventory.WriteToNbtFile(inventory.Tags);
            nbtCompound.Tags.Add(inventory);
        }
        
        /// <summary>
        /// Must run after construction so burning, cactus collision and each status-effect
        /// processor refer to this player.
        /// </summary>
        public void Initialize()
        {
            Burning.Initialize(this);
            CactusCollision.Initialize(this);
            foreach (IStatusEffect statusEffect in StatusEffectsFactory.GetAllProcessors<IStatusEffect>())
            {
                statusEffect.Initialize(this);
            }
        }

        private void SpeedModifierOnChangeValue()
        {
            pPlayer eventData = EventServiceFactory.CreatePlayerInfo();
            eventData.movement_speed = Speed;
            ProcessEventService.ProcessMyPlayerUpdatedEvent(eventData);
        }

        public Vector3 GetCorrectedPosition(Vector3 position)
        {
            // Only y changes: it becomes the column height from the chunk's height map at the
            // local x and z. For example, a position at y 70.5 over a column of height 64 returns
            // y 64.
            Vector3i pos = Vector3i.Unity2MapPosition(position);
            IChunk chunk = Map.GetChunk(Chunk.ToChunkPosition(pos));
            Vector3i localPos = Chunk.ToLocalPosition(pos);
            short height = chunk.HeightMap[localPos.X][localPos.Z];
            position.Set(position.x, height, position.z);
            return position;
        }

        protected NbtList CreateFloatNbtList(params float[] floatArray)
        {
            NbtList nbtList = new NbtList();
            for (int i = 0; i < floatArray.Length; i++)
            {
                // Tags are unnamed and keep the array's order, as NBT list elements expect.
                nbtList.Tags.Add(new NbtFloat(null, floatArray[i]));
            }

            return nbtList;
        }

        protected override void JumpHeightModifierOnChangeValue()
        {
            pPlayer eventData = EventServiceFactory.CreatePlayerInfo();
            eventData.max_jump_height = MaxJumpHeight;
            ProcessEventService.ProcessMyPlayerUpdatedEvent(eventData);
        }

        protected override void OnBurningChanged()
        {
            pPlayer eventData = new pPlayer
            {
                is_burning = IsBurning
            };

            ProcessEventService.ProcessMyPlayerUpdatedEvent(eventData);
        }

        protected void OnDamagePlayer(long? id, pDamageType type)
        {
            DamagePlayer?.Invoke(id, type);
        }

        protected override void OnEntityUpdate()
        {
            CactusCollision.UpdateTick();
            // Breath is sampled at the block 1.59 above the bounding box's bottom. For example,
            // min.y 64.0 gives y 65.
            Breath.UpdateTick(new Vector3i(Position3I.X, (int) (BoundingBox.min.y + 1.59f), Position3I.Z));

            CheckPositionChange();
        }

        protected override void OnHealthsChanged()
        {
            pPlayer eventData = EventServiceFactory.CreatePlayerInfo();
            // Health is truncated for the event; 19.7 is sent as 19.
            eventData.health = (int) Health;
            ProcessEventService.ProcessMyPlayerUpdatedEvent(eventData);
        }

        private void AddItemsToInventory(ItemStack[] items, List<pItemStack> inventoryItems)
        {
            // Every array element becomes a protocol stack, whatever the slot holds, so slot
            // positions are preserved.
            for (int i = 0; i < items.Length; i++)
            {
                ItemStack itemStack = items[i];
                inventoryItems.Add(EventServiceFactory.CreatePItemStack(itemStack));
            }
        }
    }
}
