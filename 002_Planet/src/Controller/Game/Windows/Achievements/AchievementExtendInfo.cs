using System.Collections.Generic;
using Planet.Model.Achievement;
using protocol;

namespace Planet.Controller.Game.Windows.Achievements
{
    /// <summary>
    /// One achievement category: its own server state (Locked is compared with DONE) and the
    /// achievements it holds.
    /// </summary>
    public class AchievementExtendInfo
    {
        public AchievementExtendInfo(pTaskState locked, List<IAchievement> achievements)
        {
            Locked = locked;
            Achievements = achievements;
        }

        public List<IAchievement> Achievements { get; private set; }

        public pTaskState Locked { get; private set; }
    }
}
