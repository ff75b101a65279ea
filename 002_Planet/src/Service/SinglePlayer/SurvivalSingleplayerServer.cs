/*
 * Survival variant of the single-player server: it adds health, hunger, armor, death drops and mob
 * loot on top of SingleplayerServer. The constructor casts the base's player to the survival
 * player type and listens for its damage and respawn events, and Release removes those handlers
 * along with the chunk-loaded handler. When the player takes damage, the client is told the new
 * health, burning state, damage and armor slots, and on death every inventory item is dropped.
 * After a respawn it waits for the requested chunks to load, clears aggressive mobs from every
 * loaded chunk, and then forces mob generation. Destroyed mobs drop their loot, and falling blocks
 * drop an item when the block at their position is not empty.
 */
using System.Linq;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Environment;
using Planet.Controller.Map;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Food;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Collision;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.SinglePlayer;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Service.Singleplayer.MobGenerator;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.Singleplayer.UpdateBlockService;
using Planet.Service.Singleplayer.Weather;
using Planet.Service.Tools;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Planet.Service.Singleplayer
{
    public class SurvivalSingleplayerServer : SingleplayerServer
    {
        private readonly IFishingService _fishingService;

        private readonly ISurvivalSingleplayerPlayer _singleplayerPlayer;

        protected override bool IsSurvival
        {
            get { return true; }
        }

        protected override GameType Type
        {
            get { return GameType.SingleplayerSurvival; }
        }

        public SurvivalSingleplayerServer(IProcessActionService processActionService,
            IProcessEventService processEventService, IOptionsService optionsService, IMap map,
            ISingleplayerChunkEventService singleplayerChunkEventService, IItemStackFactory itemStackFactory,
            IThreadController threadController, IMapController mapController, IMobGeneratorService mobGeneratorService,
            INbtFileService nbtFileService, ISingleplayerChunkProvider singleplayerChunkProvider,
            ISingleplayerPlayerFactory singleplayerPlayerFactory, ITileEntityService tileEntityService,
            IEntityPhysicsService entityPhysicsService, ITickBlocksService tickBlocksService, IAccount account,
            ISingleplayerEntityFactory singleplayerEntityFactory, IMapSeedHolder mapSeedHolder,
            IProcessFactory<IBaseActionProcess> processFactory, IEnvironmentController environmentController,
            IMapGenerator mapGenerator, IPersistEntityService persistEntityService,
            IAutoSaver autoSaver, IProcessFactory<IMobGenerator> mobGeneratorFactory, IBedService bedService,
            IBlockDecoratorSet blockDecoratorSet, ISingleplayerFoodService foodService,
            IStatusEffectService statusEffectService, IExplosionService explosionService, ISplashService splashService,
            IWeatherService weatherService, IUpdateBlockService updateBlockService, IFishingService fishingService,
            IToolsService toolsService, ISingleplayerCollisionBlockService collisionBlockService, ISingleplayerPutBlockService putBlockService)
            : base(processActionService, processEventService, optionsService, map, singleplayerChunkEventService,
                itemStackFactory, threadController, mapController, mobGeneratorService, nbtFileService,
                singleplayerChunkProvider, singleplayerPlayerFactory, tileEntityService, entityPhysicsService,
                tickBlocksService, account, singleplayerEntityFactory, mapSeedHolder, processFactory,
                environmentController, mapGenerator, persistEntityService, autoSaver, mobGeneratorFactory, bedService,
                blockDecoratorSet, foodService, statusEffectService, explosionService, splashService, weatherService,
                updateBlockService, toolsService, collisionBlockService, putBlockService)
        {
            // The cast throws if the base server created a player that is not a survival player.
            _singleplayerPlayer = (ISurvivalSingleplayerPlayer) SingleplayerPlayer;
            _singleplayerPlayer.Respawned += SingleplayerPlayerOnRespawned;
            _singleplayerPlayer.DamagePlayer += SingleplayerPlayerOnDamagePlayer;
            _fishingService = fishingService;
        }

        /// <summary>
        /// One-shot handler, attached in SingleplayerPlayerOnRespawned, that runs only when the
        /// state is AllChunkLoaded and then removes itself.
        /// </summary>
        private void MapControllerOnAllRequestedChunksLoaded(TeleportChunkLoadState teleportChunkLoadState)
        {
            if (teleportChunkLoadState == TeleportChunkLoadState.AllChunkLoaded)
            {
                // Covers the map's chunk range inclusively; a range of 5 by 5 chunks queues 25
                // main-thread tasks.
                for (var i = Map.MinChunk.X; i <= Map.MaxChunk.X; i++)
                {
                    for (var j = Map.MinChunk.Z; j <= Map.MaxChunk.Z; j++)
                    {
                        // Declared inside the loop so each queued lambda captures its own
                        // position, not the final loop values.
                        Vector2i chunkPosition = new Vector2i(i, j);

                        ThreadController.AddTaskToMainThread(() =>
                        {
                            // Presence is checked when the task runs, not when it is queued, so a
                            // chunk unloaded in the meantime is skipped.
                            if (Map.IsChunkPresent(chunkPosition))
                            {
                                EntityPhysicsService.ClearAggressiveMobEntityByChunk(chunkPosition);
                            }
                        }, false, TaskType.Default);
                    }
                }

                MapController.AllRequestedChunksLoaded -= MapControllerOnAllRequestedChunksLoaded;
                // Queued after the clearing tasks and marked Critical, so mobs are regenerated
                // once the respawn area is cleared.
                ThreadController.AddTaskToMainThread(() => { MobGeneratorService.ForceGenerateMobs(); }, false,
                    TaskType.Critical);
            }
        }

        /// <summary>
        /// Reacts to damage that has already been applied: it reads the player's resulting health
        /// and alive state and sends them to the client.
        /// </summary>
        private void SingleplayerPlayerOnDamagePlayer(long? id, pDamageType pDamageType)
        {
            bool isDeath = !SingleplayerPlayer.IsAlive;
            bool isBurning = SingleplayerPlayer.IsBurning;

            // A dead player is always reported as not burning.
            if (isBurning && isDeath)
            {
                isBurning = false;
            }

            ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer()
            {
                health = (int) SingleplayerPlayer.Health,
                is_burning = isBurning
            });
            // With no attacker id, the player's own id is sent as the damage source.
            ProcessEventService.ProcessEntityDamagedEvent(SingleplayerPlayer.Id, id ?? SingleplayerPlayer.Id, isDeath,
                pDamageType);

            // Every non-empty armor slot is re-sent, since taking damage can change armor, for
            // example its durability.
            ItemStack[] items = SingleplayerPlayer.SingleplayerInventory.ArmorInventory;
            for (int i = 0; i < items.Length; i++)
            {
                if (!items[i].IsEmpty)
                {
                    // Armor slots are addressed after the main inventory: with a MaxInventorySize
                    // of 36, armor slot 0 is sent as slot 36.
                    ProcessEventService.ProcessInventoryUpdatedEvent(new List<int>()
                    {
                        i + SingleplayerPlayer.SingleplayerInventory.InventoryController.Inventory.MaxInventorySize
                    }, new List<pItemStack>()
                    {
                        EventServiceFactory.CreatePItemStack(items[i])
                    }, true);
                }
            }

            // Items are dropped only after the death and inventory events have been raised.
            if (isDeath)
            {
                DropAllItems();
            }
        }

        /// <summary>
        /// The chunk-loaded handler is attached before the check, so if the spawn chunk is still a
        /// stub, the later load notification from MapController fires it.
        /// </summary>
        private void SingleplayerPlayerOnRespawned()
        {
            MapController.AllRequestedChunksLoaded += MapControllerOnAllRequestedChunksLoaded;
            // The spawn position is converted from Unity to map coordinates, then to a chunk
            // position, to find the spawn chunk.
            if (!Map.GetChunk(Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(SingleplayerPlayer.CurrentSpawnPosition)))
                .IsStub)
            {
                MapController.CheckWhetherAllRequestedChunksLoaded();
            }
        }

        /// <summary>
        /// Handlers are removed before the base release, and the fishing service is added to the
        /// list of objects for the caller to release.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            _singleplayerPlayer.Respawned -= SingleplayerPlayerOnRespawned;
            _singleplayerPlayer.DamagePlayer -= SingleplayerPlayerOnDamagePlayer;
            MapController.AllRequestedChunksLoaded -= MapControllerOnAllRequestedChunksLoaded;
            IList<IReleasable> res = base.Release();
            res.Add(_fishingService);
            return res;
        }

        /// <summary>
        /// Health, hunger and absorption are truncated to int, dig speed is a fixed 2.2, and the
        /// battle tick and user fields are sent empty.
        /// </summary>
        protected override pPlayer CreatePlayerInfo(pMapPosition mapPosition)
        {
            return new pPlayer()
            {
                hand_slot = _singleplayerPlayer.SingleplayerInventory.CurrentInventorySlot,
                health = (int) _singleplayerPlayer.Health,
                food_points = (int) _singleplayerPlayer.Hunger.HungerLevel,
                armor_points = _singleplayerPlayer.SingleplayerInventory.TotalArmorValue,
                in_battle_till_tick = 0,
                position = mapPosition,
                inventory = _singleplayerPlayer.Inventory,
                movement_speed = _singleplayerPlayer.Speed,
                max_jump_height = _singleplayerPlayer.MaxJumpHeight,
                dig_speed = 2.2F,
                absorption = (int) _singleplayerPlayer.Absorption,
                user = new pUser()
            };
        }

        /// <summary>
        /// Item drops are created before the base handler runs for the destroyed entity.
        /// </summary>
        protected override void EntityPhysicsServiceOnEntityDestroy(ISingleplayerEntity singleplayerEntity,
            long attackerId)
        {
            var mob = singleplayerEntity as IMob;
            if (mob != null)
            {
                var items = mob.GetLoot();

                // Each loot stack becomes its own dropped entity at the bottom centre of the mob's
                // bounding box, each with a separate random push.
                for (int i = 0; i < items.Count; i++)
                {
                    Vector3 bottomPosition = new Vector3(mob.BoundingBox.center.x, mob.BoundingBox.min.y,
                                                 mob.BoundingBox.center.z);
                    CreateDroppableItem(bottomPosition, items[i]);
                }
            }
            else
            {
                ISingleplayerFallingBlock fallingBlock = singleplayerEntity as ISingleplayerFallingBlock;
                // A falling block drops as an item only when the block at its integer position is
                // not empty; otherwise only the base handling runs.
                if (fallingBlock != null && CheckNeedCreateDroppableItemFromFallingBlock(fallingBlock.Position3I))
                {
                    CreateDroppableItem(fallingBlock.Position, EventServiceFactory.CreatePItemStack(fallingBlock.Source.Id,
                        fallingBlock.Source.Metadata, 1));
                }
            }

            base.EntityPhysicsServiceOnEntityDestroy(singleplayerEntity, attackerId);
        }

        /// <summary>
        /// The base handler sees every message; extra cheat checks look only at the text after the
        /// first nine characters.
        /// </summary>
        protected override void ProcessChatAction(string message)
        {
            base.ProcessChatAction(message);
            // Messages shorter than nine characters are ignored; a message of exactly nine
            // characters leaves an empty remainder that matches nothing.
            if (message.Length < 9) return;
            var sub = message.Substring(9);

            // The checks are independent, so one message can trigger hunger, heal and eat in that
            // order.
            if (sub.Contains("hunger"))
            {
                _singleplayerPlayer.Hunger.Hunger(10);
                ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer()
                {
                    food_points = (int) _singleplayerPlayer.Hunger.HungerLevel
                });
            }

            if (sub.Contains("heal"))
            {
                // Health is set to the maximum and the new value is sent to the client.
                _singleplayerPlayer.Health = SingleplayerPlayer.MaxHealth;
                ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer()
                {
                    health = (int) SingleplayerPlayer.Health
                });
            }

            if (sub.Contains("eat"))
            {
                _singleplayerPlayer.Eat(424, 0, null);
                ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer()
                {
                    food_points = (int) _singleplayerPlayer.Hunger.HungerLevel
                });
            }
        }

        protected override void ProcessPlayerMoveAction(ProtoAction protoAction)
        {
            base.ProcessPlayerMoveAction(protoAction);
            // Hunger is charged by the move type after the base movement handling.
            _singleplayerPlayer.Hunger.Move(protoAction.Msg.player_move_action.type);
        }

        private bool CheckNeedCreateDroppableItemFromFallingBlock(Vector3i blockPosition)
        {
            // True when the map block at the position is not empty.
            return !Map.GetBlockData(blockPosition).IsEmpty;
        }

        /// <summary>
        /// The dropped item is built from the protocol stack with size cast to byte, so a size
        /// above 255 keeps only its low 8 bits; it is created with owner id 0.
        /// </summary>
        private void CreateDroppableItem(Vector3 position, pItemStack pItemStack)
        {
            // Random horizontal push: yaw from Random.Range(0, 360), an int range giving 0 to 359
            // degrees, and a speed from 0.2 to 0.5, with no vertical part.
            Vector3 angle = Quaternion.Euler(0, Random.Range(0, 360), 0) * (Vector3.forward * Random.Range(0.2F, 0.5F));
            ISingleplayerEntity entity =
                EntityPhysicsService.CreateDroppableItem(
                    ItemStackFactory.CreateItemStack(pItemStack.item.type, (byte) pItemStack.size, pItemStack.item.metadata,
                        pItemStack.item.rgb), position, 0);
            entity.AddVelocity(angle);
        }

        /// <summary>
        /// Drops the main inventory first and the armor second, both at the player's position.
        /// </summary>
        private void DropAllItems()
        {
            var items = SingleplayerPlayer.SingleplayerInventory.MainInventory;
            DropItemStacks(items);
            items = SingleplayerPlayer.SingleplayerInventory.ArmorInventory;
            DropItemStacks(items);
        }

        /// <summary>
        /// Empty stacks are skipped; each other stack becomes a dropped entity owned by the
        /// player's id with its own random horizontal push.
        /// </summary>
        private void DropItemStacks(ItemStack[] itemStacks)
        {
            foreach (var item in itemStacks)
            {
                if (!item.IsEmpty)
                {
                    Vector3 angle = Quaternion.Euler(0, Random.Range(0, 360), 0) *
                                  (Vector3.forward * Random.Range(0.2F, 0.5F));
                    ISingleplayerEntity entity =
                        EntityPhysicsService.CreateDroppableItem(item, SingleplayerPlayer.Position,
                            SingleplayerPlayer.Id);
                    entity.AddVelocity(angle);
                }
            }
        }
    }
}
