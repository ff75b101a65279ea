/*
 * Contract for a task scheduler with worker threads and a main-thread queue. Tasks are added with
 * a priority, a type and an immediate flag. They can be cleared all at once or by type, and
 * counted overall or per priority.
 */
using System;
using Planet.Enums.Thread;

namespace Planet.Controller
{
    public interface IThreadController
    {
        bool IsMainThread { get; }

        int TasksCount { get; }

        int WorkerThreads { get; }

        void AddTask(Action task, Priority priority = Priority.Normal,
                     TaskType type = TaskType.Default, bool immediate = false);

        void AddTaskToMainThread(Action task, bool immediate = false, TaskType taskType = TaskType.Default);

        void Clear();

        void Clear(TaskType type);

        void Destroy();

        int TasksCountByPriority(Priority priority);

        int TasksCountByPriority(int priorityIndex, bool mainThread = false);
    }
}
