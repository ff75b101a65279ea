using System.Collections.Generic;
using Planet.Model.Achievement;
using protocol;

namespace Planet.Service.Achievement
{
  /// <summary>
  /// One achievement category: the category's own state, DONE meaning unlocked, and the
  /// achievements that belong to it.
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
