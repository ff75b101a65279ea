/*
 * Schedules a mob's AI tasks. Every third OnUpdateTasks call, starting with the first, is a full
 * pass: running entries are reset and dropped if CanUse or ContinueExecuting fails, and idle
 * entries start if CanUse and ShouldExecute allow. The other calls only ask running tasks whether
 * to continue. Every call then runs UpdateTask on all running tasks.
 */
using System.Collections.Generic;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAITasks : IEntityAITasks
    {
        private const int UpdateTickPeriod = 3;
        private readonly List<IEntityAITaskEntry> _executingTaskEntries = new List<IEntityAITaskEntry>();
        private readonly List<IEntityAITaskEntry> _taskEntries = new List<IEntityAITaskEntry>();
        private int _tickCount;

        public void AddTask(int prority, IEntityAIBase aiTask)
        {
            _taskEntries.Add(new EntityAITaskEntry(prority, aiTask));
        }

        public void OnUpdateTasks()
        {
            var tasksToExecute = new List<IEntityAITaskEntry>();
            // The literal 3 sets the cadence: _tickCount values 0, 3 and 6 take the full pass, and
            // 1, 2, 4 and 5 take the light one.
            if (_tickCount++%3 == 0)
            {
                for (var i = 0; i < _taskEntries.Count; i++)
                {
                    // Entries are visited in insertion order, not priority order. A task started
                    // earlier in this pass already counts as running for later CanUse checks.
                    IEntityAITaskEntry entityAITaskEntry = _taskEntries[i];
                    if (_executingTaskEntries.Contains(entityAITaskEntry))
                    {
                        // Example: running task A (priority 2, interruptible) and new task B
                        // (priority 1) share a mutex bit. B starts. If A is listed after B, A is
                        // reset here in the same pass; otherwise it is reset on the next full
                        // pass, so both may run for up to three calls.
                        if (!CanUse(entityAITaskEntry) || !CanContinue(entityAITaskEntry))
                        {
                            entityAITaskEntry.Action.ResetTask();
                            _executingTaskEntries.Remove(entityAITaskEntry);
                        }
                        continue;
                    }
                    // ShouldExecute is not reached when CanUse fails, so any counter it decrements
                    // stays still while the task is blocked.
                    if (CanUse(entityAITaskEntry) && entityAITaskEntry.Action.ShouldExecute())
                    {
                        tasksToExecute.Add(entityAITaskEntry);
                        _executingTaskEntries.Add(entityAITaskEntry);
                    }
                }
            }
            else
            {
                for (var i = 0; i < _executingTaskEntries.Count;)
                {
                    IEntityAITaskEntry entityAITaskEntry = _executingTaskEntries[i];
                    if (!entityAITaskEntry.Action.ContinueExecuting())
                    {
                        entityAITaskEntry.Action.ResetTask();
                        _executingTaskEntries.Remove(entityAITaskEntry);
                        continue;
                    }
                    i++;
                }
            }
            // Newly started tasks get StartExecuting only after the whole pass, and then also
            // receive their first UpdateTask in this same call.
            foreach (IEntityAITaskEntry entityAITaskEntry2 in tasksToExecute)
            {
                entityAITaskEntry2.Action.StartExecuting();
            }
            foreach (IEntityAITaskEntry entityAITaskEntry3 in _executingTaskEntries)
            {
                entityAITaskEntry3.Action.UpdateTask();
            }
        }

        public void RemoveTask(EntityAIBase aiTask)
        {
            for (var i = 0; i < _taskEntries.Count; i++)
            {
                IEntityAITaskEntry entityAITaskEntry = _taskEntries[i];
                if (entityAITaskEntry != null)
                {
                    IEntityAIBase action = entityAITaskEntry.Action;
                    if (action == aiTask)
                    {
                        if (_executingTaskEntries.Contains(entityAITaskEntry))
                        {
                            action.ResetTask();
                            _executingTaskEntries.Remove(entityAITaskEntry);
                        }
                        _taskEntries.Remove(entityAITaskEntry);
                        // Only the first entry holding this exact task object is removed. A
                        // running entry is reset before it is removed.
                        break;
                    }
                }
            }
        }

        private bool AreTasksCompatible(IEntityAITaskEntry firstTask, IEntityAITaskEntry secondTask)
        {
            // Tasks clash when their MutexBits share any set bit. Wander (1) and WatchClosest (2)
            // give 1 & 2 = 0 and can run together, while Tempt (3) & Wander (1) = 1 conflicts.
            return (firstTask.Action.MutexBits & secondTask.Action.MutexBits) == 0;
        }

        private bool CanContinue(IEntityAITaskEntry aiTask)
        {
            return aiTask.Action.ContinueExecuting();
        }

        /// <summary>
        /// Lower Priority numbers win. A task is blocked by an equal or more urgent running task
        /// that it conflicts with. It is also blocked by a less urgent running task that conflicts
        /// with it and cannot be interrupted.
        /// </summary>
        private bool CanUse(IEntityAITaskEntry aiTask)
        {
            for (var i = 0; i < _executingTaskEntries.Count; i++)
            {
                IEntityAITaskEntry entityAITaskEntry = _executingTaskEntries[i];
                if (entityAITaskEntry != aiTask)
                {
                    if (aiTask.Priority >= entityAITaskEntry.Priority)
                    {
                        if (!AreTasksCompatible(aiTask, entityAITaskEntry))
                        {
                            return false;
                        }
                    }
                    else if (!AreTasksCompatible(aiTask, entityAITaskEntry) &&
                             !entityAITaskEntry.Action.IsInterruptible)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
