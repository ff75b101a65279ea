/*
 * Keeps achievements grouped by category id, rebuilds them from a full server list and patches
 * them from single task updates. After each rebuild or update it pushes the whole grouping to the
 * achievements window. The constructor subscribes to the task-updated event, and Release
 * unsubscribes and drops the map. Category tasks set a group's locked state, while other tasks sit
 * in their parent's list.
 */
using System;
using System.Collections.Generic;
using protocol;
using Planet.Controller.Game.Windows.Achievements;
using Planet.Model.Achievement;
using Planet.Service.Network;
using Planet.Tools;
using Zenject;
using Zenjector.Interface;
using UnityEngine;

namespace Planet.Service.Achievement
{
  public class AchievementService : IAchievementService, IReleasable
  {
    public event Action<pTask> TaskUpdated;

    /// <summary>
    /// Searches every group in turn and returns the first achievement with a matching id, or null
    /// if there is none.
    /// </summary>
    public IAchievement this[string id]
    {
      get
      {
        foreach (KeyValuePair<string, AchievementExtendInfo> pair in _achievements)
        {
          foreach (IAchievement achievement in pair.Value.Achievements)
          {
            if (achievement.Id == id)
            {
              return achievement;
            }
          }
        }
        return null;
      }
    }

    private IndexedDictionary<string, AchievementExtendInfo> _achievements = new IndexedDictionary<string, AchievementExtendInfo>();
    private readonly IAchievementsWindowController _achievementsWindowController;
    private readonly IProcessEventService _processEventService;

    public AchievementService(IProcessEventService processEventService, IAchievementsWindowController achievementsWindowController)
    {
      _processEventService = processEventService;
      _achievementsWindowController = achievementsWindowController;
      _processEventService.TaskUpdatedEvent += ProcessEventServiceOnTaskUpdatedEvent;
    }

    /// <summary>
    /// True when the category id is unknown or its state differs from the stored Locked value, so a
    /// category not yet stored counts as changed.
    /// </summary>
    public bool IsCategoryStateUpdated(pTask task)
    {
      return !_achievements.ContainsKey(task.id) || task.state != _achievements[task.id].Locked;
    }

    /// <summary>
    /// With a known parent, only that group is searched. Otherwise every group is searched, so a
    /// task with a missing parent id can still match. An unknown task id returns false.
    /// </summary>
    public bool IsTaskStateUpdated(pTask task)
    {
      if (_achievements.ContainsKey(task.parent_id))
      {
        foreach (IAchievement achievement in _achievements[task.parent_id].Achievements)
        {
          if (achievement.Id == task.id && achievement.State != task.state)
          {
            return true;
          }
        }
      }
      else
      {
        foreach (KeyValuePair<string, AchievementExtendInfo> pair in _achievements)
        {
          foreach (IAchievement achievement in pair.Value.Achievements)
          {
            if (achievement.Id == task.id && achievement.State != task.state)
            {
              return true;
            }
          }
        }
      }

      return false;
    }

    public void UpdateAchievements(pAchievements achievements)
    {
      // The rebuild starts from empty, so groups and achievements absent from the new list
      // disappear.
      _achievements.Clear();
      foreach (pTask achievement in achievements.achievements)
      {
        if (achievement.is_category)
        {
          AllocateCategory(achievement);
          continue;
        }

        AllocateAchievement(achievement);
      }
      _achievementsWindowController.UpdateData(_achievements);
    }

    public IList<IReleasable> Release()
    {
      _processEventService.TaskUpdatedEvent -= ProcessEventServiceOnTaskUpdatedEvent;
      _achievements = null;
      return null;
    }

    private void ProcessEventServiceOnTaskUpdatedEvent(pTask task)
    {
      // Subscribers are told before the stored data is patched. A child task whose parent group is
      // unknown is ignored, but the window is still refreshed.
      OnTaskUpdated(task);
      if (task.is_category)
      {
        if (_achievements.ContainsKey(task.id))
        {
          // The group info is replaced rather than changed in place, keeping the existing child
          // list under the new state.
          _achievements[task.id] = new AchievementExtendInfo(task.state, _achievements[task.id].Achievements);
        }
        else
        {
          SLogger.LogError("Incorrect achievement group: " + task.id, false);
        }
      }
      else if (_achievements.ContainsKey(task.parent_id))
      {
        for (int i = 0; i < _achievements[task.parent_id].Achievements.Count; i++)
        {
          if (_achievements[task.parent_id].Achievements[i].Id == task.id)
          {
            // Only the first child with that id is replaced. If the id is not in the group,
            // nothing changes.
            _achievements[task.parent_id].Achievements[i] = new Model.Achievement.Achievement(task);
            break;
          }
        }
      }
      _achievementsWindowController.UpdateData(_achievements);
    }

    private void OnTaskUpdated(pTask task)
    {
      TaskUpdated?.Invoke(task);
    }

    private void AllocateAchievement(pTask achievement)
    {
      if (_achievements.ContainsKey(achievement.parent_id))
      {
        _achievements[achievement.parent_id].Achievements.Add(new Model.Achievement.Achievement(achievement));
      }
      else
      {
        // If a child arrives before its category, a group is created with the child's own state. A
        // later AllocateCategory for that id overwrites the state but keeps the children.
        _achievements.Add(achievement.parent_id, new AchievementExtendInfo(achievement.state, new List<IAchievement>
        {
          new Model.Achievement.Achievement(achievement)
        }));
      }
    }

    private void AllocateCategory(pTask achievement)
    {
      if (!_achievements.ContainsKey(achievement.id))
      {
        _achievements.Add(achievement.id, new AchievementExtendInfo(achievement.state, new List<IAchievement>()));
        return;
      }
      
      _achievements[achievement.id] = new AchievementExtendInfo(achievement.state, _achievements[achievement.id].Achievements);
    }
  }
}
