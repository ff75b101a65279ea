/*
 * Picks up a world entity for the player. A dropped item becomes a stack built from its own stack.
 * Any other entity becomes a one-item stack of id 262 carrying the entity's metadata. The stack is
 * added to the player inventory. When nothing fits, a pick-item-failed message with the entity id
 * is sent and the entity stays in the world. Otherwise each changed slot is reported, an
 * item-picked-up event names the entity and the player, and the entity is removed. An unknown
 * entity id is only logged.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class PickItemProcess : BaseActionProcess
    {
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IItemStackFactory     _itemStackFactory;
        private readonly IProtoEventFactory    _protoEventFactory;
        private readonly ISingleplayerPlayer   _singleplayerPlayer;


        public PickItemProcess(IProcessEventService      processEventService,
                               IEntityPhysicsService     entityPhysicsService,
                               IItemStackFactory         itemStackFactory,
                               ISingleplayerPlayerHolder singleplayerPlayerHolder,
                               IProtoEventFactory        protoEventFactory) : base(processEventService)
        {
            _entityPhysicsService = entityPhysicsService;
            _itemStackFactory     = itemStackFactory;
            _singleplayerPlayer   = singleplayerPlayerHolder.Player;
            _protoEventFactory    = protoEventFactory;
        }

        #region Implement BaseActionProcess

        public override List<Vector2i> Process(ProtoAction action)
        {
            var             pickItemAction    = action.Msg.pick_item_action;
            ISingleplayerEntity itemEntity        = _entityPhysicsService.GetEntity(pickItemAction.entity_id);
            if (itemEntity != null)
            {
                ItemStack itemStack;
                // Any entity whose type is not EntityType.Item is cast to ISingleplayerArrow here.
                if (itemEntity.EntityType == EntityType.Item)
                {
                    ItemStack item = ((ISingleplayerDroppableItem) _entityPhysicsService.GetEntity(pickItemAction.entity_id)).ItemStack;
                    // The stack given to the inventory is built by the factory from the id, size,
                    // damage and RGB of the entity's stack.
                    itemStack = _itemStackFactory.CreateItemStack((int) item.Item.Id, item.StackSize, item.ItemDamage, item.RGB);
                }
                else
                {
                    int metadata = ((ISingleplayerArrow) _entityPhysicsService.GetEntity(pickItemAction.entity_id)).Metadata;
                    itemStack = _itemStackFactory.CreateItemStack(262, 1, metadata);
                }

                List<int> updatedIndexes = _singleplayerPlayer.SingleplayerInventory.AddItemStackToInventory(itemStack);
                // Both a null list and an empty list mean nothing fit, so the entity is left in
                // the world.
                if (updatedIndexes == null || updatedIndexes.Count == 0)
                {
                    var message = new pMessage
                                  {
                                      type = pMessage.Type.PICK_ITEM_FAILED_EVENT,
                                      pick_item_failed_event = new pPickItemFailedEvent
                                    {
                                        entity_id = pickItemAction.entity_id, error_code = ActionError.CRAFT_ITEM_ACTION_ERROR__INVENTORY_IS_FULL
                                    }
                                  };
                    _protoEventFactory.Create(message).ProcessEvent(ProcessEventService);
                    return null;
                }

                for (var i = 0; i < updatedIndexes.Count; i++)
                {
                    // The size sent is the slot's current size, and a null slot sends 0. The id,
                    // damage and RGB come from the picked stack.
                    byte stackSize = _singleplayerPlayer.SingleplayerInventory[updatedIndexes[i]] != null ? _singleplayerPlayer.SingleplayerInventory[updatedIndexes[i]].StackSize : (byte) 0;
                    ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {updatedIndexes[i]},
                                                                     new List<pItemStack>
                                                                     {
                                                                         EventServiceFactory
                                                                            .CreatePItemStack((int) itemStack.Item.Id, itemStack.ItemDamage, stackSize, itemStack.RGB)
                                                                     });
                }

                // The pick-up event is sent before RemoveEntity is called for that id.
                ProcessEventService.ProcessItemPickedUpEvent(pickItemAction.entity_id, _singleplayerPlayer.Id);
                _entityPhysicsService.RemoveEntity(pickItemAction.entity_id);
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Errors, "Not found droppable item: " + pickItemAction.entity_id);
            }

            return null;
        }

        #endregion
    }
}
