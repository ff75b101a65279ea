using Planet.View.Game.Shared.ListItem;

namespace Planet.View.Game.Windows.Achievements
{
    /// <summary>
    /// Achievement row of the achievements window; its value is the achievement it shows.
    /// </summary>
    public interface IAchievementListItem : IListItem
    {
    }
}
