/*
 * Pooled list-item factory for IOwnedRoomsExtendedListItem that uses ListItemFactory's behaviour
 * unchanged.
 */
using Planet.View.OwnedRooms.List;

namespace Planet.View.Factory
{
  internal class OwnMapsListItemsFactory : ListItemFactory<IOwnedRoomsExtendedListItem>
  {
    public OwnMapsListItemsFactory(Zenject.DiContainer container) : base(container)
    {
    }
  }
}
