/*
 * Handles a respawn action. The player is respawned, the new position is turned into chunk and
 * local coordinates, and a fresh player record is built with full health, an empty inventory and
 * reset status effects. The position event is raised at once, while the map rebuild, the player
 * update and the inventory clear are queued together on the main thread in that order. Process
 * returns null, so no changed chunks are reported.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Map;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Network;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class RespawnProcess : BaseActionProcess
    {
        private readonly ISurvivalSingleplayerPlayer _singleplayerPlayer;
        private readonly IThreadController _threadController;
        private IMapController _mapController;

        public RespawnProcess(
            ISingleplayerPlayerHolder singleplayerPlayerHolder, IProcessEventService processEventService,
            IMapController mapController, IThreadController threadController
        ) : base(processEventService)
        {
            // The held player is cast once here, so the process keeps the player present at
            // construction.
            _singleplayerPlayer = (ISurvivalSingleplayerPlayer)singleplayerPlayerHolder.Player;
            _mapController = mapController;
            _threadController = threadController;
        }

        public override List<Vector2i> Process(ProtoAction action)
        {
            // Respawn may return null, in which case the current spawn position is used.
            var position = _singleplayerPlayer.Respawn() ?? _singleplayerPlayer.CurrentSpawnPosition;

            // The chunk comes from the position converted with Vector3i.Unity2MapPosition, while
            // the local position is taken from the raw position.
            var chunkPosition = Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(position));
            var localPosition = Chunk.ToLocalPosition(position);
            // Pitch and yaw are the player's rotation scaled by a fixed factor and truncated to
            // int.
            var mapPosition = new pMapPosition
            {
                chunk_position = new pChunkPosition
                {
                    x = chunkPosition.X,
                    z = chunkPosition.Z
                },
                pitch = (int)(_singleplayerPlayer.Rotation.x * 0.71147174f),
                yaw = (int)(_singleplayerPlayer.Rotation.y * 0.71147174f),
                x = localPosition.x,
                y = localPosition.y,
                z = localPosition.z
            };

            // Health is set to MaxHealth, armor and hand slot to 0, and the inventory is empty;
            // food, oxygen and absorption are carried over from the player.
            var pPlayerInfo = new pPlayer
            {
                hand_slot = 0,
                health = (int)_singleplayerPlayer.MaxHealth,
                in_battle_till_tick = 0,
                inventory = new pInventory(),
                position = mapPosition,
                armor_points = 0,
                status_effects = new pStatusEffects(),
                food_points = (int)_singleplayerPlayer.Hunger.HungerLevel,
                is_burning = false,
                oxygen_points = _singleplayerPlayer.Breath.OxygenPoints,
                absorption = (int)_singleplayerPlayer.Absorption
            };

            // One empty stack (id 0, damage 0, size 0) per inventory slot, so the update below
            // clears every slot.
            var slots = new List<int>();
            var items = new List<pItemStack>();
            for (var i = 0; i < _singleplayerPlayer.Inventory.item_stacks.Count; i++)
            {
                slots.Add(i);
                items.Add(EventServiceFactory.CreatePItemStack(0, 0, 0));
            }

            // Every status effect processor is reset before the record's effects are filled in.
            foreach (var playerStatusEffect in _singleplayerPlayer.StatusEffectsFactory.GetAllProcessors())
            {
                playerStatusEffect.Reset();
            }

            EventServiceFactory.SpecifyStatusEffect(pPlayerInfo);

            ProcessEventService.ProcessPositionChangedEvent(mapPosition);
            // Within the queued task the rebuild runs before the player and inventory updates.
            _threadController.AddTaskToMainThread(
                () =>
                {
                    _mapController.Rebuild();

                    ProcessEventService.ProcessMyPlayerUpdatedEvent(pPlayerInfo);

                    ProcessEventService.ProcessInventoryUpdatedEvent(slots, items, false);
                }
            );

            return null;
        }

        public override IList<IReleasable> Release()
        {
            _mapController = null;

            return base.Release();
        }
    }
}
