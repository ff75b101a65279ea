/*
 * Relays the action events of each rented-chunk row to the window as list-level events. Each row
 * is wired up by SubscribeListItem, so its rename, renew and remove clicks are forwarded. A
 * single-row remove is wrapped in a one-element list so the event can carry several chunks.
 */
using System;
using System.Collections.Generic;
using Planet.Model.RentChunk;
using Planet.Model.View.Game.Windows.ListWindows.RentedChunksListWindow;
using Planet.View.Factory;
using Planet.View.Game.Windows.ListWindows.RentedChunksListWindow.ChunkListItem;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Game.Windows.ListWindows.ItemsList
{
    internal class ChunksListItemsList : ItemsList<IChunkListItem, IRentedChunksListWindowViewModel>, IChunksListItemsList
    {
        public ChunksListItemsList(TestableGameObject obj, IChunkListItemFactory listItemFactory, ITestableGameObjectEventService testableGameObjectEventService)
            : base(obj, listItemFactory, testableGameObjectEventService)
        {
        }

        public event Action<IRentedChunk, bool> ChangeTitleClicked;
        public event Action<List<IRentedChunk>, bool> RemoveRentClicked;
        public event Action<IRentedChunk> RenewRentClicked;

        private void ChunkListItemOnChangeTitleClicked(IRentedChunk rentedChunk, bool canBeUsed)
        {
            ChangeTitleClicked?.Invoke(rentedChunk, canBeUsed);
        }

        /// <summary>
        /// The flag comes from the row and is true when the chunk's rent has run out.
        /// </summary>
        private void ChunkListItemOnRemoveButtonClicked(IRentedChunk rentedChunk, bool canBeUsed)
        {
            // Wraps the single chunk in a new list so listeners get the same shape as a
            // multi-chunk removal.
            RemoveRentClicked?.Invoke(new List<IRentedChunk> { rentedChunk }, canBeUsed);
        }

        private void ChunkListItemOnRenewRentClicked(IRentedChunk rentedChunk)
        {
            RenewRentClicked?.Invoke(rentedChunk);
        }

        protected override void SubscribeListItem(IChunkListItem listItem)
        {
            listItem.ChangeTitleClicked += ChunkListItemOnChangeTitleClicked;
            listItem.RenewRentClicked += ChunkListItemOnRenewRentClicked;
            listItem.RemoveButtonClicked += ChunkListItemOnRemoveButtonClicked;
            // The base call adds the generic Clicked subscription; leaving it out would stop row
            // clicks from reaching the list's Clicked event.
            base.SubscribeListItem(listItem);
        }
    }
}
