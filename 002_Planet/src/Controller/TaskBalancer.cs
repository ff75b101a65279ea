/*
 * Schedules queued actions across priority levels using a weighted round robin. The constructor
 * builds one queue per priority, each drained up to a fixed count per round, plus an immediate
 * queue that GetTask checks first on every call. Producers enqueue through AddTask or
 * AddImmediateTask, and a consumer calls GetTask repeatedly to get the next action, or null when
 * nothing is waiting. Both draining passes are endless iterators created once in the constructor,
 * so each GetTask resumes where the previous call stopped instead of restarting at the first
 * queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Planet.Tools;
using UnityEngine;

namespace Planet.Controller
{
    public class TaskBalancer
    {
        /// <summary>
        /// Tasks taken from one priority's queue per round; a priority missing from this table is
        /// logged and gets no queue in the constructor.
        /// </summary>
        private static readonly Dictionary<Enums.Thread.Priority, int> PriorityToTasksCount;

        /// <summary>
        /// Checked before the weighted queues on every GetTask call, so anything here runs ahead of
        /// all of them.
        /// </summary>
        private readonly ConcurrentQueue<ThreadController.InputTask> _immediateTaskQueue = new ConcurrentQueue<ThreadController.InputTask>();

        /// <summary>
        /// These iterators live as long as the balancer, and their saved position is what lets
        /// draining continue across GetTask calls.
        /// </summary>
        private readonly IEnumerator<Action> _immediateTaskIterator;
        private readonly IEnumerator<Action> _taskBalancerIterator;
        /// <summary>
        /// Indexed by position in the sorted constructor arguments, which is the int priority that
        /// AddTask and TasksCountByPriority take.
        /// </summary>
        private readonly PriorityQueue[] _taskQueues;
        public int TaskCount
        {
            get
            {
                var count = 0;
                // Counts are read without a lock, so the total is only a snapshot while other
                // threads enqueue or dequeue.
                for (var i = 0; i < _taskQueues.Length; i++)
                {
                    count += _taskQueues[i].Queue.Count;
                }

                return count + _immediateTaskQueue.Count;
            }
        }

        public TaskBalancer(params Enums.Thread.Priority[] priorities)
        {
            // Sorting fixes the queue order to ascending enum value, and index 0 is drained first
            // in each round; duplicate priorities still get separate queues, so two MainThread
            // entries produce indices 0 and 1.
            Array.Sort(priorities);
            _taskQueues = new PriorityQueue[priorities.Length];
            for (var index = 0; index < priorities.Length; index++)
            {
                var priority = priorities[index];
                if (!PriorityToTasksCount.ContainsKey(priority))
                {
                   SLogger.LogError("You have to add new item to TaskBalancer.PriorityToTasksCount dictionary for priority: " + priority, false);
                    continue;
                }

                _taskQueues[index] = new PriorityQueue
                {
                    TasksCountPerIteration   = PriorityToTasksCount[priority],
                    Queue = new ConcurrentQueue<ThreadController.InputTask>()
                };
            }

            // No iterator body runs until the first GetTask call.
            _immediateTaskIterator = ImmediateTaskIterator();
            _taskBalancerIterator  = TaskBalancerIterator();
        }

        public void AddImmediateTask(ThreadController.InputTask task)
        {
            _immediateTaskQueue.Enqueue(task);
        }

        /// <summary>
        /// Out-of-range priorities are clamped, not rejected: with three queues, -1 goes to index 0
        /// and 7 goes to index 2.
        /// </summary>
        public void AddTask(ThreadController.InputTask task, int priority)
        {
            priority = ClampPriority(priority);

            _taskQueues[priority].Queue.Enqueue(task);
        }

        /// <summary>
        /// Swaps in fresh queues, which drops all pending weighted tasks; the immediate queue is
        /// left untouched.
        /// </summary>
        public void Clear()
        {
            for (var i = 0; i < _taskQueues.Length; i++)
            {
                _taskQueues[i].Queue = new ConcurrentQueue<ThreadController.InputTask>();
            }
        }

        /// <summary>
        /// Removes only tasks whose type shares a flag bit with type and keeps the rest in their
        /// original order; immediate tasks are not filtered.
        /// </summary>
        public void Clear(Enums.Thread.TaskType type)
        {
            for (var i = 0; i < _taskQueues.Length; i++)
            {
                var queue = _taskQueues[i].Queue;
                RemoveTaskTypes(ref queue, type);
            }
        }

        /// <summary>
        /// These iterators never end, so MoveNext only advances them. A null from the immediate
        /// pass means its queue was empty, and a null from the weighted pass means a whole round
        /// found nothing.
        /// </summary>
        public Action GetTask()
        {
            _immediateTaskIterator.MoveNext();
            if (_immediateTaskIterator.Current != null)
            {
                return _immediateTaskIterator.Current;
            }

            _taskBalancerIterator.MoveNext();
            if (_taskBalancerIterator.Current != null)
            {
                return _taskBalancerIterator.Current;
            }

            return null;
        }

        public int TasksCountByPriority(int priority)
        {
            priority = ClampPriority(priority);
            return _taskQueues[priority].Queue.Count;
        }

        private int ClampPriority(int priority)
        {
            return MathU.Clamp(priority, 0, _taskQueues.Length - 1);
        }

        private IEnumerator<Action> ImmediateTaskIterator()
        {
            for (;;)
            {
                ThreadController.InputTask task;
                // On an empty queue TryDequeue leaves task at its default, so task.Task is null
                // and GetTask falls through to the weighted queues.
                _immediateTaskQueue.TryDequeue(out task);
                yield return task.Task;
            }
        }

        private static void RemoveTaskTypes(ref ConcurrentQueue<ThreadController.InputTask> queue, Enums.Thread.TaskType type)
        {
            // Temporary holder for the tasks that are kept.
            var removedTasksQueue = new ConcurrentQueue<ThreadController.InputTask>();
            if (queue == null)
            {
                queue = removedTasksQueue;
                return;
            }

            // Draining into the side queue and then refilling keeps the survivors in order; with
            // queued types A, B, A and type A, only B remains.
            while (queue.TryDequeue(out var task))
            {
                if ((task.Type & type) == 0)
                {
                    removedTasksQueue.Enqueue(task);
                }
            }

            while (removedTasksQueue.TryDequeue(out var task))
            {
                queue.Enqueue(task);
            }
        }

        private IEnumerator<Action> TaskBalancerIterator()
        {
            for (;;)
            {
                var dequeued = false;
                for (var i = 0; i < _taskQueues.Length; i++)
                {
                    var priorityQueue = _taskQueues[i];

                    // One round with weights Highest 3, High 2 and Normal 1 yields up to 3, 2 and
                    // 1 tasks in that order; an empty queue ends its share early through break.
                    for (var j = 0; j < priorityQueue.TasksCountPerIteration; j++)
                    {
                        var task = default(ThreadController.InputTask);
                        if (!priorityQueue.Queue.TryDequeue(out task))
                        {
                            break;
                        }

                        dequeued = true;

                        yield return task.Task;
                    }
                }

                // Null is yielded only after a round in which no queue gave a task, so a partly
                // empty round just starts the next one.
                if (!dequeued)
                {
                    yield return null;
                }
            }
        }

        static TaskBalancer()
        {
            // These per-round weights give higher priorities more dispatches per round while
            // Normal still gets one.
            PriorityToTasksCount = new Dictionary<Enums.Thread.Priority, int>
            {
                {Enums.Thread.Priority.Highest, 3},
                {Enums.Thread.Priority.High, 2},
                {Enums.Thread.Priority.Normal, 1},
                {Enums.Thread.Priority.MainThread, 1}
            };
        }

        /// <summary>
        /// Held as a struct in an array, so Clear can assign Queue directly through the array
        /// element.
        /// </summary>
        private struct PriorityQueue
        {
            public int TasksCountPerIteration;
            public ConcurrentQueue<ThreadController.InputTask> Queue;
        }
    }
}
