/*
 * Cow interaction: an empty hand does nothing, a held bucket triggers milking, and any other item
 * falls through to the feeding logic of FeedEntityProcessor. Milking turns one bucket from the
 * selected stack into a milk bucket added to the inventory. It then sends an update for every main
 * inventory slot by index rather than only the selected one.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using protocol;
using Zenjector.Interface;
using System.Collections.Generic;
using UnityEngine;

namespace Planet.Service.Singleplayer.EntityProcessor
{
    public class CowProcessor : FeedEntityProcessor
    {
        #region Fields

        private IItemStackFactory _itemStackFactory;

        #endregion

        #region Constructors and Destructors

        public CowProcessor(ISingleplayerPlayerHolder singleplayerPlayerHolder, IItemStackFactory itemStackFactory,
            IProcessEventService processEventService)
            : base(singleplayerPlayerHolder, processEventService)
        {
            _itemStackFactory = itemStackFactory;
        }

        #endregion

        #region Public Methods and Operators

        public override bool Apply(ISingleplayerEntity entity)
        {
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            if (currentItem.IsEmpty)
            {
                return false;
            }
            if (currentItem.Item.Id == (int) BlockType.BUCKET)
            {
                MilkingCow();
            }
            else
            {
                return base.Apply(entity);
            }
            // The milking path ends here and returns false even when a bucket was exchanged.
            return false;
        }

        public override IList<IReleasable> Release()
        {
            // Clears the factory reference before the base clears the shared ones.
            _itemStackFactory = null;
            return base.Release();
        }

        #endregion

        #region Methods

        protected void MilkingCow()
        {
            var milkingItem = _itemStackFactory.CreateItemStack((int) BlockType.MILK_BUCKET);
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            var firstAvailableStackIndex =
                SingleplayerPlayer.SingleplayerInventory.FirstAvailableStackIndex(milkingItem);
            // Proceeds when the milk bucket has a slot to go to, or when the bucket stack holds a
            // single item whose slot is about to empty.
            if (firstAvailableStackIndex != -1 || currentItem.StackSize == 1)
            {
                currentItem.DecreaseItemCount(1);
                SingleplayerPlayer.SingleplayerInventory.AddItemStack(milkingItem, 1);
                var i = 0;
                // Index i follows the enumeration order of MainInventory and is used as the slot
                // number in each update event.
                foreach (var itemStack in SingleplayerPlayer.SingleplayerInventory.MainInventory)
                {
                    ProcessEventService.ProcessInventoryUpdatedEvent(new[] {i},
                        new[] {EventServiceFactory.CreatePItemStack(itemStack)});
                    ++i;
                }
            }
        }

        #endregion
    }
}
