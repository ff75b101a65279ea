/*
 * Interactable view contract fed an IndexedDictionary of AchievementExtendInfo keyed by string.
 * Show takes no arguments, and ShowDetails takes one IAchievement with a details type.
 */
using Planet.Model.Achievement;
using Planet.Service.Achievement;
using Planet.Tools;
using Planet.View.Game.Windows.Achievements;
using UnityEngine;

namespace Planet.Controller.Game.Windows.Achievements
{
    public interface IAchievementsWindowController : IInteractableViewController
    {
        void UpdateData(IndexedDictionary<string, AchievementExtendInfo> achievements);
        void Show();
        void ShowDetails(IAchievement achievement, AchievementDetailsType type);
    }
}
