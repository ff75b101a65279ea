using Planet.View.Game.Shared.ListItem.IconListItem;

namespace Planet.View.Factory.IconListItemFactory
{
    /// <summary>
    /// Pool of list rows with an icon; rows of players show their skin.
    /// </summary>
    public interface IIconListItemFactory : IListItemFactory<IIconListItem>
    {
    }
}
