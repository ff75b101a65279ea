/*
 * Lets the container build achievement list items through the shared list item factory, adding no
 * behaviour of its own.
 */
using Planet.View.Game.Windows.Achievements;
using Zenject;

namespace Planet.View.Factory.AchievementItemsFactory {
    public class AchievementListItemsFactory : ListItemFactory<IAchievementListItem> {
        public AchievementListItemsFactory(DiContainer container) : base(container) {}
    }
}
