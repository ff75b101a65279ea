/*
 * Equips or unequips armor from a protobuf action. Slots below 36 index the main inventory and 36
 * upward the armor inventory, shifted by 36, and update events use that same numbering. Equipping
 * moves the stack into its armor slot, swapping any worn piece back into the freed main slot;
 * unequipping moves the piece to the first empty main slot. After either move, a player update
 * sends the new total armor value.
 */
using System.Collections.Generic;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class ChangeArmorProcess : BaseActionProcess
    {
        private readonly ISingleplayerPlayer _singleplayerPlayer;

        public ChangeArmorProcess(ISingleplayerPlayerHolder singleplayerPlayerHolder, IProcessEventService processEventService) : base(processEventService)
        {
            _singleplayerPlayer = singleplayerPlayerHolder.Player;
        }

        public override List<Vector2i> Process(ProtoAction action)
        {
            var slot = action.Msg.change_armor_action.source_slot;
            // Slot 38, for example, reads armor index 2.
            var itemStack = slot < 36 ? _singleplayerPlayer.SingleplayerInventory.MainInventory[slot] : _singleplayerPlayer.SingleplayerInventory.ArmorInventory[slot - 36];

            if (slot < 36)
            {
                // The cleared main slot is reported before its stack is placed, and the swap
                // branch below reports it again with the swapped stack.
                ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> { slot }, new List<pItemStack>
                {
                    EventServiceFactory.CreatePItemStack()
                });
                _singleplayerPlayer.SingleplayerInventory.MainInventory[slot] = ItemStack.Empty;
                // Ids 443 and 86 or 397 map to fixed armor slots 1 and 0; any other item must be
                // an ItemArmor, whose Type gives the slot.
                var armorSlot = itemStack.Item.Id == 443 ? 1 : itemStack.Item.Id == 86 || itemStack.Item.Id == 397 ? 0 : (int) ((ItemArmor) itemStack.Item).Type;

                if (_singleplayerPlayer.SingleplayerInventory.ArmorInventory[armorSlot].IsEmpty)
                {
                    _singleplayerPlayer.SingleplayerInventory.ArmorInventory[armorSlot] = itemStack;
                    ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> { armorSlot + 36 }, new List<pItemStack>
                    {
                        EventServiceFactory.CreatePItemStack(itemStack)
                    });
                }
                else
                {
                    // Swap case: the worn piece returns to the main slot the new piece came from.
                    var armorStack = _singleplayerPlayer.SingleplayerInventory.ArmorInventory[armorSlot];
                    _singleplayerPlayer.SingleplayerInventory.MainInventory[slot] = armorStack;
                    ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {slot}, new List<pItemStack>
                    {
                        EventServiceFactory.CreatePItemStack(armorStack)
                    });

                    _singleplayerPlayer.SingleplayerInventory.ArmorInventory[armorSlot] = itemStack;
                    ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {armorSlot + 36}, new List<pItemStack>
                    {
                        EventServiceFactory.CreatePItemStack(itemStack)
                    });
                }
            }
            else
            {
                var freeSlot = _singleplayerPlayer.SingleplayerInventory.FirstEmptyStackIndex;

                // With no empty main slot the piece stays worn and no event or armor update is
                // sent.
                if (freeSlot == -1)
                    return null;

                _singleplayerPlayer.SingleplayerInventory.ArmorInventory[slot - 36] = ItemStack.Empty;
                _singleplayerPlayer.SingleplayerInventory.MainInventory[freeSlot] = itemStack;
                // Both changed slots are reported in one event, with the emptied armor slot listed
                // first.
                ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {slot, freeSlot}, new List<pItemStack>
                {
                    EventServiceFactory.CreatePItemStack(), EventServiceFactory.CreatePItemStack(itemStack)
                });
            }
            
            ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer
            {
                armor_points = _singleplayerPlayer.SingleplayerInventory.TotalArmorValue
            });

            // Inventory changes go out as events, so no chunks need re-rendering.
            return null;
        }
    }
}
