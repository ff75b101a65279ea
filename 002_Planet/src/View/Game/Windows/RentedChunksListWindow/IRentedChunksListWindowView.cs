/*
 * List window view over IRentedChunksListWindowViewModel that reports actions on rented chunks as
 * events.
 */
using System;
using System.Collections.Generic;
using Planet.Model.RentChunk;
using Planet.Model.View.Game.Windows.ListWindows.RentedChunksListWindow;

namespace Planet.View.Game.Windows.RentedChunksListWindow
{
    public interface IRentedChunksListWindowView : ListWindows.IListWindowView<IRentedChunksListWindowViewModel>
    {
        event Action<IRentedChunk, bool> ChangeTitleClicked;
        event Action<IRentedChunk> ItemClicked;
        /// <summary>
        /// The handler gets a list, so one event can cover several chunks, together with a flag.
        /// </summary>
        event Action<List<IRentedChunk>, bool> RemoveRentClicked;
        event Action<IRentedChunk> RenewRentClicked;
        event Action RentChunkButtonClicked;
    }
}
