/*
 * Items list of chunk list items bound to the rented chunks view model. It adds events for
 * changing a chunk title, removing rent and renewing rent.
 */
using System;
using Planet.Model.RentChunk;
using Planet.Model.View.Game.Windows.ListWindows.RentedChunksListWindow;
using Planet.View.Game.Windows.ListWindows.RentedChunksListWindow.ChunkListItem;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.ListWindows.ItemsList
{
   internal interface IChunksListItemsList : IItemsList<IChunkListItem, IRentedChunksListWindowViewModel>
   {
      event Action<IRentedChunk, Boolean> ChangeTitleClicked;
      /// <summary>
      /// Carries a list of rented chunks, so one event can cover several chunks.
      /// </summary>
      event Action<System.Collections.Generic.List<IRentedChunk>, Boolean> RemoveRentClicked;
      event Action<IRentedChunk> RenewRentClicked;
   }
}
