/*
 * Pooled list-item factory for IOwnedRoomsListItem that uses ListItemFactory's behaviour
 * unchanged.
 */
using Planet.View.OwnedRooms.List;

namespace Planet.View.Factory
{
  internal class OwnedRoomsListItemsFactory : ListItemFactory<IOwnedRoomsListItem>
  {
    public OwnedRoomsListItemsFactory(Zenject.DiContainer container) : base(container)
    {
    }
  }
}
