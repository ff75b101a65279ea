/*
 * Releasable achievement service that takes pAchievements updates and tests whether a task or its
 * category changed. It exposes a TaskUpdated event and indexes achievements by string id.
 */
using System;
using Planet.Model.Achievement;
using protocol;
using Zenjector.Interface;

namespace Planet.Service.Achievement
{
    public interface IAchievementService : IReleasable
    {
        event Action<pTask> TaskUpdated;
        bool IsTaskStateUpdated(pTask task);
        void UpdateAchievements (pAchievements achievements);
        bool IsCategoryStateUpdated(pTask task);
        IAchievement this[string id] { get; }
    }
}
