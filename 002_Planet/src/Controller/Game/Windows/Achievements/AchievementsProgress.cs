/*
 * Serializable tally of how many achievements are completed out of the total, together with the
 * coins gathered.
 */
using System;

namespace Planet.Controller.Game.Windows.Achievements
{
    [Serializable]
    public struct AchievementsProgress
    {
        public int CompletedAchievements;
        public int AchievementsCount;
        public int GatherCoins;

        /// <summary>
        /// Takes the total before the completed count, which is the reverse of the field order.
        /// </summary>
        public AchievementsProgress(int achievementsCount, int achievementsCompletedCount, int gatherCoins)
        {
            CompletedAchievements = achievementsCompletedCount;
            AchievementsCount = achievementsCount;
            GatherCoins = gatherCoins;
        }
    }
}
