/*
 * Creates rented-chunk list items by taking a pooled item from the shared list-item factory. It
 * then copies the remaining rent time and the bonus flag from the IRentedChunk that was passed in
 * as the item's value.
 */
using Planet.Enums.View;
using Planet.Model.RentChunk;
using Planet.View.Game.Windows.ListWindows.RentedChunksListWindow.ChunkListItem;
using Zenjector.Interface;

namespace Planet.View.Factory
{
  internal class ChunkListItemFactory : ListItemFactory<IChunkListItem>, IChunkListItemFactory
  {
    public ChunkListItemFactory(Zenject.DiContainer container) : base(container)
    {

    }

    public override IChunkListItem CreateListItem(ITransform parent, string name, string text, object value, FontType fontType, UIScrollView uiScrollView, int itemsWidth, bool putToTop = false)
    {
      var listItem = base.CreateListItem(parent, name, text, value, fontType, uiScrollView, itemsWidth, putToTop);
      // value must be an IRentedChunk; any other type makes this cast throw.
      var rentedChunk = (IRentedChunk)value;
      listItem.RentTimeLeft = rentedChunk.TimeLeft;
      listItem.IsBonusChunkListItem = rentedChunk.IsBonusChunk;

      return listItem;
    }
  }
}
