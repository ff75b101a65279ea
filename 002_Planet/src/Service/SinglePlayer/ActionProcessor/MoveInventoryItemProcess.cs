/*
 * Moves items between the player's inventory and a tile entity's inventory, found by the chunk and
 * packed block index in the action. The to_player_inventory flag picks the direction. Toward the
 * player, the tile entity's stack is offered to the player inventory. Toward the tile entity, the
 * player's stack goes either wherever the tile entity places it (dispensers, or a target slot of
 * -1) or into one named target slot. Changed player slots are reported with inventory-updated
 * events, and a full destination sends a move-failed message. ApplyChange is called on the tile
 * entity after either branch.
 */
using System.Collections.Generic;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class MoveInventoryItemProcess : BaseActionProcess
    {
        private readonly IItemStackFactory     _itemStackFactory;
        private readonly IProtoEventFactory    _protoEventFactory;
        private readonly ISingleplayerPlayer   _singleplayerPlayer;
        private readonly ITileEntityService    _tileEntityService;

        public MoveInventoryItemProcess(ISingleplayerPlayerHolder singleplayerPlayerHolder,
                                        ITileEntityService        tileEntityService,
                                        IItemStackFactory         itemStackFactory,
                                        IProcessEventService      processEventService,
                                        IProtoEventFactory        protoEventFactory) : base(processEventService)
        {
            _singleplayerPlayer = singleplayerPlayerHolder.Player;
            _tileEntityService  = tileEntityService;
            _itemStackFactory   = itemStackFactory;
            _protoEventFactory  = protoEventFactory;
        }

        #region Implement BaseActionProcess

        public override List<Vector2i> Process(ProtoAction action)
        {
            var moveInventoryItemAction = action.Msg.move_inventory_item_action;
            var chunkPosition           = new Vector2i(moveInventoryItemAction.chunk_position.x, moveInventoryItemAction.chunk_position.z);
            var pos                     = TDLBlockParser.ExtractPosition(moveInventoryItemAction.block_index);
            var tileEntity              = _tileEntityService.Get(chunkPosition, pos);

            if (moveInventoryItemAction.to_player_inventory)
            {
                // The count is narrowed to a byte here, so values above 255 wrap.
                MoveItemToPlayerInventory(tileEntity, moveInventoryItemAction.source_slot, (byte) moveInventoryItemAction.count);
            }
            else
            {
                MoveItemToTileEntity(tileEntity, moveInventoryItemAction.source_slot, moveInventoryItemAction.target_slot,
                                     moveInventoryItemAction.count);
            }

            tileEntity.ApplyChange();
            return null;
        }

        #endregion

        #region Implement

        /// <summary>
        /// Returns false and sends an INVENTORY_IS_FULL failure when AddItemStack reports that no
        /// slot changed; otherwise returns true.
        /// </summary>
        private bool AddItemStackToTileEntity(ISingleplayerTileEntityInventory inventoryTileEntity, ItemStack itemStack, byte count)
        {
            if (inventoryTileEntity.AddItemStack(itemStack, count).Count == 0)
            {
                _protoEventFactory.Create(CreateMoveInventoryItemFailedEvent(ActionError.CRAFT_ITEM_ACTION_ERROR__INVENTORY_IS_FULL)).ProcessEvent(ProcessEventService);
                return false;
            }

            return true;
        }

        private static pMessage CreateMoveInventoryItemFailedEvent(ActionError actionError)
        {
            return new pMessage
                   {
                       type                            = pMessage.Type.MOVE_INVENTORY_ITEM_FAILED_EVENT,
                       move_inventory_item_failed_event = new pMoveInventoryItemFailedEvent {error_code = actionError}
                   };
        }

        private void MoveItemToPlayerInventory(ISingleplayerTileEntity tileEntity, int sourceSlot, byte count)
        {
            ItemStack itemStack = tileEntity.Inventory[sourceSlot];
            // The returned list holds the player slots that changed. An empty list means nothing
            // fit.
            List<int> inventorySlots         = _singleplayerPlayer.SingleplayerInventory.AddItemStack(itemStack, count);
            if (inventorySlots.Count == 0)
            {
                _protoEventFactory.Create(CreateMoveInventoryItemFailedEvent(ActionError.CRAFT_ITEM_ACTION_ERROR__INVENTORY_IS_FULL)).ProcessEvent(ProcessEventService);
                return;
            }

            // One update event is sent for each changed slot, carrying that slot's current stack.
            for (var i = 0; i < inventorySlots.Count; i++)
            {
                var mainInventory = _singleplayerPlayer.SingleplayerInventory[inventorySlots[i]];
                ProcessEventService
                   .ProcessInventoryUpdatedEvent(new List<int> {inventorySlots[i]},
                                                 new List<pItemStack>
                                                 {
                                                     EventServiceFactory.CreatePItemStack(mainInventory)
                                                 });
            }

            // After the add, the source slot in the tile entity is emptied if its stack now
            // reports NeedToRemove.
            if (tileEntity.Inventory[sourceSlot].NeedToRemove)
            {
                tileEntity.Inventory[sourceSlot] = ItemStack.Empty;
            }
        }

        private void MoveItemToTileEntity(ISingleplayerTileEntity tileEntity, int sourceSlot, int targetSlot, int count)
        {
            if (!tileEntity.HasInventory)
            {
                return;
            }

            // Here sourceSlot indexes the player inventory, while in MoveItemToPlayerInventory it
            // indexes the tile entity's inventory.
            var inventoryItemStack = _singleplayerPlayer.SingleplayerInventory[sourceSlot];

            var inventoryTileEntity = (ISingleplayerTileEntityInventory) tileEntity;
            // Dispensers ignore the target slot, and a target of -1 also means no particular slot.
            // Both cases let the tile entity choose where the items go.
            if (tileEntity.Type == pBlockEntityType.DISPENSER || targetSlot == -1)
            {
                // If nothing fit, the method returns before any update for the player slot is
                // sent.
                if (!AddItemStackToTileEntity(inventoryTileEntity, inventoryItemStack, (byte) count))
                {
                    return;
                }
            }
            else
            {
                var itemStack        = inventoryTileEntity[targetSlot];
                var isResultComplete = false;
                if (!itemStack.IsEmpty)
                {
                    // Merging into an occupied slot happens only if the total fits. For example,
                    // 60 + 10 against a maximum of 64 does nothing and the player keeps all 70.
                    // The item ids must also match.
                    var newStackSize = itemStack.StackSize + count;
                    if (inventoryTileEntity[targetSlot].MaxStackSize >= newStackSize
                        && itemStack.Item.Id == inventoryItemStack.Item.Id)
                    {
                        inventoryTileEntity[targetSlot].SetStackSize((byte) (itemStack.StackSize + count));
                        isResultComplete = true;
                    }
                }
                else
                {
                    // An empty target gets a new stack of count items, copying id, damage and RGB
                    // from the player's source stack. For example, with 10 in the source and a
                    // count of 4, the target gets 4 and the source drops to 6 below.
                    isResultComplete = true;
                    ItemStack currentItem = _singleplayerPlayer.SingleplayerInventory.MainInventory[sourceSlot];
                    inventoryTileEntity[targetSlot] = _itemStackFactory.CreateItemStack((int)currentItem.Item.Id, (byte) count, currentItem.ItemDamage, currentItem.RGB);
                }

                // The source shrinks only when the target took the items. A refused merge leaves
                // the source as it was, but the update below is still sent.
                if (isResultComplete)
                {
                    _singleplayerPlayer.SingleplayerInventory[sourceSlot]
                                     .SetStackSize((byte) (_singleplayerPlayer.SingleplayerInventory[sourceSlot].StackSize - count));
                }
            }

            // The slot is read again because the steps above may have shrunk it. If it now reports
            // NeedToRemove, it is emptied and an all-zero stack is sent; otherwise its current
            // stack is sent.
            inventoryItemStack = _singleplayerPlayer.SingleplayerInventory[sourceSlot];
            if (inventoryItemStack.NeedToRemove)
            {
                _singleplayerPlayer.SingleplayerInventory[sourceSlot] = ItemStack.Empty;
                ProcessEventService
                   .ProcessInventoryUpdatedEvent(new List<int> {sourceSlot},
                                                 new List<pItemStack>
                                                 {
                                                     EventServiceFactory.CreatePItemStack(0,0,0)
                                                 });
                return;
            }

            ProcessEventService
               .ProcessInventoryUpdatedEvent(new List<int> {sourceSlot},
                                             new List<pItemStack>
                                             {
                                                 EventServiceFactory.CreatePItemStack(inventoryItemStack)
                                             });
        }

        #endregion
    }
}
