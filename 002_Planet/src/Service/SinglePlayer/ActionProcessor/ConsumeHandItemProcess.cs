/*
 * Consumes the item in the player's hand for a protobuf action. Items with a replacement, fetched
 * from the consume service by id and damage, are eaten and the replacement is added to the
 * inventory. Item 471 without an RGB value uses up one item 262 instead, and anything else is
 * simply eaten. Changed slot indexes and stacks are gathered into two parallel lists and sent in
 * one inventory event on the main thread.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Enums.Thread;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer;
using Planet.Model.Singleplayer.Consume;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Food;
using Planet.Service.Network;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class ConsumeHandItemProcess : BaseActionProcess
    {
        private readonly ISingleplayerFoodService _foodService;
        private readonly IItemStackFactory _itemStackFactory;
        private readonly ISingleplayerConsumeItemService _singleplayerConsumeItemService;
        private readonly ISurvivalSingleplayerPlayer _singleplayerPlayer;
        private readonly IThreadController _threadController;

        public ConsumeHandItemProcess(IProcessEventService processEventService, ISingleplayerPlayerHolder singleplayerPlayerHolder,
                                      ISingleplayerConsumeItemService singleplayerConsumeItemService, IItemStackFactory itemStackFactory, ISingleplayerFoodService foodService,
                                      IThreadController threadController) : base(processEventService)
        {
            _singleplayerPlayer = (ISurvivalSingleplayerPlayer) singleplayerPlayerHolder.Player;
            _foodService = foodService;
            _threadController = threadController;
            _singleplayerConsumeItemService = singleplayerConsumeItemService;
            _itemStackFactory = itemStackFactory;
        }

        public override List<Vector2i> Process(ProtoAction action)
        {
            var indexes = new List<int>();
            var items = new List<pItemStack>();
            var mainHandItem = _singleplayerPlayer.SingleplayerInventory.CurrentItem;
            // Null means this item leaves nothing behind when consumed.
            var replaceItem = _singleplayerConsumeItemService.GetConsumeChangeItem(mainHandItem.Item.Id, mainHandItem.ItemDamage);
            if (replaceItem != null)
            {
                var newItemStack = _itemStackFactory.CreateItemStack(replaceItem.Value.Id, 1, replaceItem.Value.Metadata);
                
                // A non-stackable item is eaten and its slot emptied before the replacement is
                // added, so the replacement can land in that same slot.
                if (!mainHandItem.IsStackable)
                {
                    var statusEffects = _foodService.GetStatusEffect(mainHandItem.Item.Id, mainHandItem.ItemDamage);
                    _singleplayerPlayer.Eat(mainHandItem.Item.Id, mainHandItem.ItemDamage, statusEffects);
                    _singleplayerPlayer.SingleplayerInventory[_singleplayerPlayer.SingleplayerInventory.CurrentInventorySlot] = ItemStack.Empty;
                    _singleplayerPlayer.SingleplayerInventory.AddItemStackToInventory(newItemStack);

                    // Every main slot is reported, since AddItemStackToInventory may place the
                    // replacement anywhere.
                    for (int i = 0; i < _singleplayerPlayer.SingleplayerInventory.MainInventory.Length; i++)
                    {
                        indexes.Add(i);
                        items.Add(EventServiceFactory.CreatePItemStack(_singleplayerPlayer.SingleplayerInventory[i]));
                    }
                }
                else
                {
                    // The stack is consumed only if the replacement has room or the stack is about
                    // to empty and frees its slot; otherwise nothing changes and no event is sent.
                    if (_singleplayerPlayer.SingleplayerInventory.FirstAvailableStackIndex(newItemStack) != -1 || mainHandItem.StackSize == 1)
                    {
                        ConsumeItem(indexes, items);
                        _singleplayerPlayer.SingleplayerInventory.AddItemStackToInventory(newItemStack);
                        for (int i = 0; i < _singleplayerPlayer.SingleplayerInventory.MainInventory.Length; i++)
                        {
                            indexes.Add(i);
                            items.Add(EventServiceFactory.CreatePItemStack(_singleplayerPlayer.SingleplayerInventory[i]));
                        }
                    }
                    else
                        return null;
                }
            }
            else if (mainHandItem.Item != null && mainHandItem.Item.Id == 471 && !mainHandItem.RGB.HasValue)
                ConsumeCrossbow(indexes, items);
            else
                ConsumeItem(indexes, items);

            // The lists are filled before this task is queued and are only read when it runs on
            // the main thread.
            _threadController.AddTaskToMainThread(() =>
            {
                ProcessEventService.ProcessInventoryUpdatedEvent(indexes, items, false);

            }, false, TaskType.Default);
            
            return null;
        }

        public override IList<IReleasable> Release()
        {
            var releases = base.Release();
            releases.Add(_singleplayerConsumeItemService);
            
            return releases;
        }

        /// <summary>
        /// Eats the held item with the status effects given for its id and damage, takes one from
        /// the stack and reports the current slot.
        /// </summary>
        protected void ConsumeItem(List<int> indexes, List<pItemStack> items)
        {
            var mainHandItem = _singleplayerPlayer.SingleplayerInventory.CurrentItem;
            var statusEffects = _foodService.GetStatusEffect(mainHandItem.Item.Id, mainHandItem.ItemDamage);
            _singleplayerPlayer.Eat(mainHandItem.Item.Id, mainHandItem.ItemDamage, statusEffects);
            _singleplayerPlayer.SingleplayerInventory.DecreaseCurrentItemCount();
                    
            indexes.Add(_singleplayerPlayer.SingleplayerInventory.CurrentInventorySlot);
            items.Add(EventServiceFactory.CreatePItemStack(mainHandItem));
        }

        private void ConsumeCrossbow(List<int> indexes, List<pItemStack> items)
        {
            var mainInventory = _singleplayerPlayer.SingleplayerInventory.MainInventory;
            var weapon = _singleplayerPlayer.SingleplayerInventory.CurrentItem;
            // Only the first slot holding item 262 is used; with none, nothing changes and the
            // lists stay empty.
            for (var i = 0; i < mainInventory.Length; i++)
            {
                if (mainInventory[i].Item.Id != 262)
                    continue;
                
                var item = mainInventory[i];
                item.DecreaseItemCount();
                var pItem = EventServiceFactory.CreatePItemStack(item);
                // The decreased slot is sent at once here and again in the event queued by
                // Process.
                ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {i}, new List<pItemStack> {pItem}, false);
                        
                indexes.Add(i);
                items.Add(pItem);
                indexes.Add(_singleplayerPlayer.SingleplayerInventory.CurrentInventorySlot);
                // The held weapon is reported with its id, damage and stack size, and 0 as the
                // last argument.
                items.Add(EventServiceFactory.CreatePItemStack(weapon.Item.Id, weapon.ItemDamage, weapon.StackSize, 0));
                
                return;
            }
        }
    }
}
