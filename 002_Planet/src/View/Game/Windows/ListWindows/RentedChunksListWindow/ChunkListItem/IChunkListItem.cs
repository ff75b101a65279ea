/*
 * List item for a rented chunk with title change, remove and renew events, and write-only bonus
 * flag and remaining rent time.
 */
using System;
using Planet.Enums.View;
using Planet.Model.RentChunk;
using Planet.Tools.Pool;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Shared.ToolButton;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.ListWindows.RentedChunksListWindow.ChunkListItem
{
   public interface IChunkListItem : IListItem
   {
      event Action<IRentedChunk, Boolean> ChangeTitleClicked;
      event Action<IRentedChunk, Boolean> RemoveButtonClicked;
      event Action<IRentedChunk> RenewRentClicked;
      /// <summary>
      /// Write-only; no getter is declared, as with RentTimeLeft.
      /// </summary>
      Boolean IsBonusChunkListItem { set; }
      TimeSpan RentTimeLeft { set; }
   }
}
