/*
 * Handles a shoot action. The held item's id picks a projectile, which spawns just below the
 * player's head and heads toward the action's vector, and one matching round is then removed from
 * the main inventory. The switch sets the entity type, round id and round metadata; ids 261 and
 * 471 also damage the held item, 346 hands off to the fishing service, and unknown ids are logged.
 * Spawning goes to IEntityPhysicsService, inventory changes are reported through
 * ProcessEventService, and Process returns null on every path.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Inventory;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class ShootActionProcess : BaseActionProcess
    {
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IFishingService _fishingService;
        private readonly ISingleplayerPlayer _singleplayerPlayer;

        public ShootActionProcess(
            IProcessEventService processEventService, IEntityPhysicsService entityPhysicsService,
            ISingleplayerPlayerHolder singleplayerPlayerHolder, IFishingService fishingService
        ) : base(processEventService)
        {
            _entityPhysicsService = entityPhysicsService;
            _singleplayerPlayer = singleplayerPlayerHolder.Player;
            _fishingService = fishingService;
        }

        public override List<Vector2i> Process(ProtoAction action)
        {
            var shootAction = action.Msg.shoot_action;

            // The spawn point sits at the player's height minus 0.2 above their position.
            var position = _singleplayerPlayer.Position + Vector3.up * (_singleplayerPlayer.Height - 0.2f);
            var targetPosition = new Vector3(shootAction.vector.x, shootAction.vector.y, shootAction.vector.z);
            // The rotation faces along the vector, and its angles feed the yaw and pitch of arrows
            // and throwing entities.
            var targetRotation = Quaternion.LookRotation(targetPosition.normalized);

            var entityType = EntityType.Unknown;
            var roundType = 0;
            var roundMetadata = 0;

            var currentItemStack = _singleplayerPlayer.SingleplayerInventory.CurrentItem;
            switch (currentItemStack.Item.Id)
            {
                // Both ids fire rounds of id 262; the first main slot holding 262 sets the round
                // metadata, which stays 0 when none is found.
                case 261:
                case 471:
                    roundType = 262;
                    for (var j = 0; j < _singleplayerPlayer.SingleplayerInventory.MainInventory.Length; j++)
                    {
                        if (_singleplayerPlayer.SingleplayerInventory.MainInventory[j].Item.Id != 262) continue;
                        roundMetadata = _singleplayerPlayer.SingleplayerInventory.MainInventory[j].ItemDamage;
                        break;
                    }

                    entityType = EntityType.Arrow;
                    // The held item loses one durability per shot, and its slot update carries
                    // NeedToRemove.
                    currentItemStack.DamageItem(1);

                    // Only id 261 passes its colour on; 471 sends the default and has its vector
                    // scaled by 1.1, e.g. (0, 0, 10) becomes (0, 0, 11).
                    var rgb = currentItemStack.Item.Id == 261 ? currentItemStack.RGB : default;
                    if (currentItemStack.Item.Id == 471) targetPosition *= 1.1f;

                    ProcessEventService.ProcessInventoryUpdatedEvent(
                        new List<int> { _singleplayerPlayer.SingleplayerInventory.CurrentInventorySlot },
                        new List<pItemStack>
                        {
                            EventServiceFactory.CreatePItemStack(
                                currentItemStack.Item.Id, currentItemStack.ItemDamage, currentItemStack.StackSize,
                                rgb
                            )
                        },
                        currentItemStack.NeedToRemove
                    );

                    break;
                case 344:
                    entityType = EntityType.Egg;
                    roundType = 344;
                    break;
                case 438:
                    entityType = EntityType.SplashPotion;
                    roundType = 438;
                    // Round metadata is the held item's damage, so the round removed later must
                    // match it.
                    roundMetadata = currentItemStack.ItemDamage;
                    break;
                case 332:
                    entityType = EntityType.Snowball;
                    roundType = 332;
                    break;
                case 385:
                    entityType = EntityType.Fireball;
                    roundType = 385;
                    break;
                case 346:
                    // No entity is spawned and nothing is consumed for this id.
                    _fishingService.UpdateFishingRodState(
                        position,
                        targetPosition,
                        targetRotation.eulerAngles
                    );
                    return null;
            }

            if (entityType == EntityType.Unknown)
            {
                SLogger.LogError(SLogger.LogComponents.Errors, "Unsupported entity type");
                return null;
            }

            // Checked by held item id, so only 438 takes this path, with a velocity of 0.35 times
            // the vector.
            if (currentItemStack.Item.Id == 438)
            {
                _entityPhysicsService.CreateSplashPotion(
                    roundMetadata, position, targetPosition * 0.35f, _singleplayerPlayer.Id
                );
            }
            else if (roundType == 262)
            {
                _entityPhysicsService.CreateSingleplayerArrow(
                    roundMetadata, entityType, position, targetPosition, targetRotation.eulerAngles.y,
                    targetRotation.eulerAngles.x,
                    _singleplayerPlayer.Id
                );

                // Id 471 returns here, so it spawns an arrow without using up a round.
                if (currentItemStack.Item.Id == 471) return null;
            }
            else
            {
                _entityPhysicsService.CreateThrowingEntity(
                    entityType, position, targetPosition, targetRotation.eulerAngles.y,
                    targetRotation.eulerAngles.x,
                    _singleplayerPlayer.Id
                );
            }

            // Only the first slot matching both the round id and the metadata loses one item, and
            // only that slot's update is sent.
            for (int i = 0, slotsCount = _singleplayerPlayer.SingleplayerInventory.MainInventory.Length;
                 i < slotsCount;
                 i++
            )
            {
                var itemStack = _singleplayerPlayer.SingleplayerInventory.MainInventory[i];
                if (itemStack.Item.Id != roundType || itemStack.ItemDamage != roundMetadata) continue;
                itemStack.DecreaseItemCount(1);

                ProcessEventService.ProcessInventoryUpdatedEvent(
                    new List<int> { i },
                    new List<pItemStack> { EventServiceFactory.CreatePItemStack(itemStack) }
                );
                break;
            }

            return null;
        }
    }
}
