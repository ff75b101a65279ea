/*
 * Drops the stack in the requested main-inventory slot into the world as a physics item owned by
 * the player's id. It then clears the slot and tells the client the slot is empty.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class DropItemProcess : BaseActionProcess
    {
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly ISingleplayerPlayer   _singleplayerPlayer;


        public DropItemProcess(IProcessEventService      processEventService,
                               ISingleplayerPlayerHolder singleplayerPlayerHolder,
                               IEntityPhysicsService     entityPhysicsService) : base(processEventService)
        {
            _singleplayerPlayer  = singleplayerPlayerHolder.Player;
            _entityPhysicsService = entityPhysicsService;
        }

        #region Implement BaseActionProcess

        public override List<Vector2i> Process(ProtoAction action)
        {
            var    dropItemAction = action.Msg.drop_item_action;
            ItemStack itemStack      = _singleplayerPlayer.SingleplayerInventory.MainInventory[dropItemAction.slot];
            var    playerPos      = _singleplayerPlayer.Position;
            // The item spawns one unit above the player's position.
            var    position       = playerPos + new Vector3(0, 1f, 0);
            var    item           = _entityPhysicsService.CreateDroppableItem(itemStack, position, _singleplayerPlayer.Id);
            // The throw velocity is Vector3.forward scaled to 0.55 and then rotated, with the
            // player's Rotation.y as the yaw. Rotating a vector keeps its length, so the velocity
            // has length 0.55.
            item.AddVelocity(Quaternion.Euler(0, _singleplayerPlayer.Rotation.y, UnityEngine.Random.Range(5, 30)) * (Vector3.forward * 0.55f));

            // The dropped entity was created from the stack read out of this slot before the slot
            // is cleared. An all-zero pItemStack is how the update marks an empty slot.
            _singleplayerPlayer.SingleplayerInventory[dropItemAction.slot] = ItemStack.Empty;
            ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {dropItemAction.slot},
                                                             new List<pItemStack> {EventServiceFactory.CreatePItemStack(0, 0, 0)});

            return null;
        }

        #endregion
    }
}
