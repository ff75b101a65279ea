/*
 * Contract for the achievements window. It exposes two scroll views and parents for group and
 * achievement items, raises a string click event and an achievement item click event, and selects
 * a group.
 */
using System;
using System.Collections.Generic;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.Achievements
{
   public interface IAchievementsWindowView : IOffsettableView
   {
      ITransform GroupItemsParent { get; }
      UIScrollView ScrollView { get; }
      UIScrollView AchievementScrollView { get; }
      ITransform AchievementsParent { get; }

      event Action<String> Clicked;
      void UpdateAchievements(List<IAchievementListItem> achievementList);
      /// <summary>
      /// Takes both lists and the group name in one call; UpdateAchievements takes only the
      /// achievement list.
      /// </summary>
      void UpdateData(List<IAchievementGroupListItem> groupList, String groupName, List<IAchievementListItem> achievementList);
      void SelectGroup(IAchievementGroupListItem achievementGroup);

      event Action<IAchievementListItem> ItemClicked;

      /// <summary>
      /// Takes completed count, total count and gathered coins, in that order.
      /// </summary>
      void UpdateLabel(int achievementProgressCompletedAchievements, int achievementProgressAchievementsCount, int achievementProgressGatherCoins);
   }
}
