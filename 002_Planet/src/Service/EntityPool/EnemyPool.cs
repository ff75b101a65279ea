/*
 * Mirrors the other players as enemy views, driven by server player data, move events and damage.
 * AddEnemy builds the view from a pPlayer, files it both by id and by chunklet, and then applies
 * the rest of the state through UpdateEnemy. Move and position-change handlers keep the chunklet
 * index, shadows, light and step sounds up to date. Death and resurrection go through
 * ChangeEnemyAliveStatus. A death shows a pooled soul effect, and the enemy is disabled only when
 * that soul is destroyed while it is still dead. KillerDataUpdated reports enemy moves and deaths
 * to listeners.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.Tools.Pool;
using Planet.View.Entity;
using Planet.View.SFX;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.Service.EntityPool
{
    public class EnemyPool : EntityPoolBase<IEnemyView>, IEnemyPool
    {
        private const int DamageVisualizationDelayInMilliseconds = 300;    // in ms
        public const string EnemiesHolderName = "Entities/Enemies";
        /// <summary>
        /// Step sounds play only within 8 world units of the observer; the distance is compared
        /// squared to avoid a square root.
        /// </summary>
        private const float MaxEnemyStepSquareDistance = 64; // 8 * 8

        private readonly IAudioController _audioController;
        private readonly IMap _map;
        /// <summary>
        /// At most one soul effect per enemy id, so ShowSoul can skip a second death and removal
        /// can stop a running soul.
        /// </summary>
        private readonly Dictionary<long, ISoulFxView> _soulsList;
        private readonly GameObjectPool<ISoulFxView> _soulsPool;
        private readonly IThreadController _threadController;
        private readonly ITimeController _timeController;

        public EnemyPool([Resource("Prefabs/Entity/Entities", Name = "Entities", DontCreateDuplicates = true)] TestableGameObject obj,
            IEnvironmentController environmentController, IEntityFactory entityFactory, IMap map, IAudioController audioController,
            IGameObjectPoolFactory gameObjectPoolFactory, IThreadController threadController, IDelayedStartLauncher delayedStartLauncher,
            IToolsService toolsService)
            : base(obj, environmentController, entityFactory, delayedStartLauncher)
        {
            _map = map;
            _audioController = audioController;
            _threadController = threadController;
            _timeController = toolsService.TimeController;
            _soulsList = new Dictionary<long, ISoulFxView>();
            _soulsPool = gameObjectPoolFactory.CreateSoulFxPool();
        }

        public event Action<long, Vector3i, bool> KillerDataUpdated;

        public void AddEnemy(pPlayer player, bool enableShadowProjector, FriendshipStatus friendshipStatus)
        {
            var enemyInfo = CreateEnemyInfo(player);
            enemyInfo.FriendshipStatus = friendshipStatus;

            var enemyView = EntityFactory.CreateEnemy();
            enemyView.Init(enemyInfo);
            enemyView.SetOptionsConditionForShadow(enableShadowProjector);

            EntitiesPool.Add(enemyInfo.Id, enemyView);

            // The enemy is listed under the chunklet holding its start position, and a new list is
            // made for a chunklet that has no entry yet.
            var chunklet = enemyView.Enemy.Position3I.ToChunkletPosition();

            List<IEnemyView> enemiesInChunklet;

            if (EntitiesInChunklets.TryGetValue(chunklet, out enemiesInChunklet))
            {
                enemiesInChunklet.Add(enemyView);
            }
            else
            {
                EntitiesInChunklets.Add(chunklet, new List<IEnemyView>() {enemyView});
            }

            enemyView.PositionChanged += EntityViewOnPositionChanged;

            ChangeEntityLightLevel(enemyView, false);

            // Alive is null when the server sent no health, and such an enemy stays enabled; only
            // a known-dead enemy or disabled renderers hide it.
            if (!EntityRenderersEnabled || (enemyInfo.Alive.HasValue && !enemyInfo.Alive.Value))
            {
                enemyView.Enabled = false;
            }
            else
            {
                enemyView.CheckVisibility();
            }

            // Skin, armor, held item, status effects and battle state are applied here, so
            // UpdateEnemy can count on the id being in EntitiesPool.
            UpdateEnemy(player);
        }

        public bool MakeAction(long id, ActionType actionType)
        {
            IEnemyView enemyView;

            // Actions are dropped for unknown ids, hidden renderers and dead enemies, and the
            // false result lets the caller tell.
            if (!EntitiesPool.TryGetValue(id, out enemyView) || !EntityRenderersEnabled || enemyView.Dead)
            {
                return false;
            }

            enemyView.Action(actionType);
            return true;
        }

        public void MoveEntity(PlayerMoveEvent playerMoveEvent)
        {
            IEnemyView enemyView;

            if (!EntitiesPool.TryGetValue(playerMoveEvent.ProtoEvent.user_id, out enemyView))
            {
                return;
            }

            if (enemyView.IsDestroyed)
            {
                return;
            }

            // The sneak and elytra flags are set even when the event carries no position, so a
            // stance change still applies without a move.
            enemyView.Enemy.IsSneaking = playerMoveEvent.ProtoEvent.type == pMovementType.SNEAKING;
            enemyView.Enemy.IsElytraActivated = playerMoveEvent.ProtoEvent.type == pMovementType.ELYTRING;

            if (playerMoveEvent.ProtoEvent.player_position == null)
            {
                return;
            }

            var move = playerMoveEvent.Move;
            if (enemyView.MoveTo(move))
            {
                UpdateShadow(enemyView);

                // Example: an enemy 7 units away gives 49 < 64 and plays a step, and one 9 units
                // away gives 81 and plays none; sneaking enemies never play steps.
                if (ObserverPosition.SquareDistanceTo(move.WorldPosition) < MaxEnemyStepSquareDistance && !enemyView.Enemy.IsSneaking)
                {
                    // The sample point is 0.1 below the feet, so the block looked up is the one
                    // being stood on; block id 0 plays no sound.
                    var blockData = _map.GetBlockData(Vector3i.Unity2MapPosition(move.WorldPosition - new Vector3(0, 0.1f, 0)));

                    if (blockData.Id != 0)
                    {
                        _audioController.PlayEnemyStep(playerMoveEvent.ProtoEvent.user_id, _map.GetBlock(blockData.Id).Material, move.WorldPosition);
                    }
                }
            }
        }

        public void PlaySoundOnEnemy(long id, AudioClip audioClip, float soundVolume)
        {
            IEnemyView enemyView;

            if (EntitiesPool.TryGetValue(id, out enemyView))
            {
                enemyView.PlaySound(audioClip, soundVolume);
            }
        }

        public void TakeDamage(IEnemyView enemyView, long strikerId, bool isFatal)
        {
            if (enemyView == null)
            {
                return;
            }

            // A non-zero striker means a hit by another entity: a slash sound, plus an attack
            // animation if the striker is a known enemy. With no striker, only a head under water
            // gives the suffocation sound and bubbles.
            if (strikerId != 0)
            {
                _audioController.PlaySlash(enemyView.Enemy.Position);

                IEnemyView strikerEnemyView;

                if (EntitiesPool.TryGetValue(strikerId, out strikerEnemyView))
                {
                    strikerEnemyView.AttackAnimation();
                }
            }
            else if (enemyView.Enemy.IsHeadInWater)
            {
                _audioController.PlaySuffocation(enemyView.Enemy.Position);
                enemyView.PlayBubblesParticle();
            }

            if (!isFatal)
            {
                // The light is read at the moment of the hit, but the damage tint shows 300 ms
                // later and is skipped if the enemy has died by then.
                var color = (Color)EnvironmentController.GetBlockLight(enemyView.Enemy.Position3I);

                DelayedStartLauncher.PerformAction(() =>
                {
                    if (!enemyView.Dead)
                    {
                        enemyView.VisualizeDamage(color);
                    }
                }
                    , DamageVisualizationDelayInMilliseconds, true, false);
            }
            else
            {
                ChangeEnemyAliveStatus(enemyView.Enemy.Id, false);
            }
        }

        public void UpdateEnemy(pPlayer player)
        {
            // The indexer needs the enemy to be in the pool, as AddEnemy ensures before calling
            // this.
            var enemyView = EntitiesPool[player.user.id];

            if (player.user.skinSpecified)
            {
                enemyView.SetSkin(player.user.skin);
            }

            if (player.is_burningSpecified)
            {
                enemyView.BurningParticle(player.is_burning);
            }

            if (player.status_effects != null && player.status_effects.status_effects != null)
            {
                UpdateEnemyStatusEffects(player.user.id, player.status_effects.status_effects);
            }

            if (player.inventory != null)
            {
                enemyView.SetArmor(player.inventory.ToArmorList());
                // The first item stack is taken as the held item, and the ChangeItem action shows
                // it on the view.
                enemyView.Enemy.CurrentItem = player.inventory.item_stacks[0].item;
                enemyView.Action(ActionType.ChangeItem);
            }

            if (player.inventory != null)
            {
                enemyView.WearArmor(player.inventory.ToArmorList(), EntityRenderersEnabled);
            }

            // Only a known positive health resurrects the enemy here; zero or missing health
            // leaves its alive state as it is.
            if (player.healthSpecified && player.health > 0)
            {
                ChangeEnemyAliveStatus(player.user.id, true);
            }

            UpdateInBattle(enemyView.Enemy.Info, player);

            enemyView.UpdateColorStatus();
        }

        public override void RemoveEntity(long id)
        {
            // Any soul still running for the removed enemy has its tween stopped and its entry
            // dropped, so a later death can show a new one.
            base.RemoveEntity(id);

            ISoulFxView soul;

            if (_soulsList.TryGetValue(id, out soul))
            {
                soul.KillTween();
                _soulsList.Remove(id);
            }
        }

        protected void EntityViewOnPositionChanged(IMapEntityView entityView, Vector3i lastPosition)
        {
            ChangeEntityLightLevel(entityView, false);

            var enemyView = (IEnemyView)entityView;

            UpdateShadow(enemyView);

            var oldChunklet = lastPosition.ToChunkletPosition();
            var newChunklet = enemyView.Enemy.Position3I.ToChunkletPosition();

            List<IEnemyView> enemiesInChunklet;
            // The index is moved only when the chunklet changed and the enemy was listed under the
            // old one; lists that become empty are removed from the map.
            if (newChunklet != oldChunklet && EntitiesInChunklets.TryGetValue(oldChunklet, out enemiesInChunklet) && enemiesInChunklet.Contains(enemyView))
            {
                if (EntityRenderersEnabled)
                {
                    enemyView.CheckVisibility();
                }

                enemiesInChunklet.Remove(enemyView);

                if (enemiesInChunklet.Count == 0)
                {
                    EntitiesInChunklets.Remove(oldChunklet);
                }

                List<IEnemyView> enemiesInNewChunklet;

                if (EntitiesInChunklets.TryGetValue(newChunklet, out enemiesInNewChunklet))
                {
                    enemiesInNewChunklet.Add(enemyView);
                }
                else
                {
                    EntitiesInChunklets.Add(newChunklet, new List<IEnemyView>() {enemyView});
                }
            }

            // Listeners get the enemy id together with the position it moved away from.
            OnKillerDataUpdated(entityView.MapEntity.Id, lastPosition);
        }

        private void SoulFxViewOnSoulDestroy(long enemyId, SoulFxView soul)
        {
            // The soul goes back to the pool and its id entry is dropped, so the next death of
            // this enemy can get a soul.
            soul.SoulDestroy -= SoulFxViewOnSoulDestroy;
            _soulsPool.Put(soul);

            _soulsList.Remove(enemyId);

            IEnemyView enemyView;
            // An enemy resurrected before its soul finished stays enabled; only one still dead is
            // hidden.
            if (EntitiesPool.TryGetValue(enemyId, out enemyView) && enemyView.Dead)
            {
                enemyView.Enabled = false;
            }
        }

        private void ChangeEnemyAliveStatus(long enemyId, bool isAlive)
        {
            IEnemyView enemyView;

            if (EntitiesPool.TryGetValue(enemyId, out enemyView))
            {
                if (isAlive)
                {
                    enemyView.Resurrect(EntityRenderersEnabled);

                    ISoulFxView soul;

                    // The soul's tween is stopped on revival; its entry is cleared when the soul
                    // raises SoulDestroy.
                    if (_soulsList.TryGetValue(enemyId, out soul))
                    {
                        soul.KillTween();
                    }

                    ChangeEntityLightLevel(enemyView, true);

                    if (EntityRenderersEnabled)
                    {
                        enemyView.CheckVisibility();
                    }
                }
                else
                {
                    // ShowSoul is passed as the callback for Die; listeners are told with id 0, a
                    // zero position and the dead flag.
                    enemyView.Die(ShowSoul);
                    OnKillerDataUpdated(0, Vector3i.Zero, true);

                    _audioController.PlayEnemyDying(enemyView.Enemy.Position);
                }
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Errors, "Player with id: " + enemyId + " not found.", false);
            }
        }

        private EnemyInfo CreateEnemyInfo(pPlayer player)
        {
            // A missing position becomes an empty pMapPosition with a chunk position set, so later
            // conversions of the position have something to read.
            var enemyInfo = new EnemyInfo() {Id = player.user.id, Name = player.user.nicknameSpecified ? player.user.nickname : null,
                MpPosition = player.position ?? new pMapPosition { chunk_position = new pChunkPosition() },
                Alive = player.healthSpecified ? player.health > 0 : (bool?)null,
                IsBurning = player.is_burningSpecified ? player.is_burning : (bool?)null,
                StatusEffectsList = player.status_effects != null ? player.status_effects.status_effects : null
            };

            if (player.user.skinSpecified)
            {
                enemyInfo.SkinId = player.user.skin;
            }
            else
            {
                // A missing skin id is stored as -1.
                enemyInfo.SkinId = -1;
            }

            if (player.inventory != null)
            {
                enemyInfo.Item = player.inventory.item_stacks[0].item;
                enemyInfo.Armor = player.inventory.ToArmorList();
            }
            else
            {
                // With no inventory the held item is an empty pItem and armor is null.
                enemyInfo.Item = new pItem();
                enemyInfo.Armor = null;
            }

            return enemyInfo;
        }

        private void OnKillerDataUpdated(long enemyId, Vector3i zero, bool isKillerDead = false)
        {
            // The delegate is copied to a local, so a handler removed between the check and the
            // call cannot cause a null call.
            var handlers = KillerDataUpdated;
            if (handlers != null) handlers(enemyId, zero, isKillerDead);
        }

        private void ShowSoul(IEnemyView enemyView)
        {
            // Whether the soul is shown is decided now: the observer must be closer than 16 units
            // (256 squared) and the enemy visible.
            var isShowSoul = ObserverPosition.SquareDistanceTo(enemyView.Enemy.Position) < 256f &&
                             enemyView.IsVisible;

            if (_soulsList.ContainsKey(enemyView.Enemy.Id))
            {
                return;
            }

            // The soul is taken from the pool and recorded inside the queued main-thread task.
            _threadController.AddTaskToMainThread(() =>
            {
                var soul = _soulsPool.Get();

                soul.SoulDestroy += SoulFxViewOnSoulDestroy;

                soul.ShowEnemySoul(enemyView, isShowSoul);

                _soulsList.Add(enemyView.Enemy.Id, soul);
            }, false);
        }

        private void UpdateEnemyStatusEffects(long id, List<pStatusEffect> currentEffects)
        {
            IEnemyView enemyView;

            if (!EntitiesPool.TryGetValue(id, out enemyView))
            {
                return;
            }

            // All running effects stop first; a dead enemy keeps them stopped and its renderer is
            // not turned back on.
            enemyView.StopStatusEffect();

            if (enemyView.Dead)
            {
                return;
            }

            enemyView.EnableRenderer(true);

            // With no effects the renderer stays enabled; with INVISIBILITY present it is hidden,
            // and the color effect still plays.
            if (currentEffects == null || currentEffects.Count == 0)
            {
                return;
            }

            for (var i = 0; i < currentEffects.Count; i++)
            {
                if (currentEffects[i].type == pStatusEffectType.INVISIBILITY)
                {
                    enemyView.EnableRenderer(false);
                    break;
                }
            }

            enemyView.PlayStatusEffectWithColor(enemyView.CalcPotionLiquidColor(currentEffects));
        }

        private void UpdateInBattle(EnemyInfo enemyInfo, pPlayer player)
        {
            if (player.in_battle_till_tickSpecified)
            {
                enemyInfo.InBattleTillTick = player.in_battle_till_tick;

                // A positive end tick also stores the remaining length: for example, end 1500 at
                // tick 1200 gives 300 ticks.
                if (player.in_battle_till_tick > 0)
                {
                    enemyInfo.InBattleLengthTick = player.in_battle_till_tick - _timeController.Ticks;
                }
            }
        }
    }
}
