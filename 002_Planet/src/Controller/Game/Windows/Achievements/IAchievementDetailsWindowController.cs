/*
 * Dialog window contract shown with an IAchievement and an AchievementDetailsType, the same
 * arguments as IAchievementsWindowController.ShowDetails.
 */
using Planet.Model.Achievement;
using Planet.View.Game.Windows.Achievements;
using Planet.Controller.Shared.Windows.DialogWindow;

namespace Planet.Controller.Game.Windows.Achievements
{
    public interface IAchievementDetailsWindowController : IDialogWindowController
    {
        void Show(IAchievement achievement, AchievementDetailsType type);
    }
}
