/*
 * Runs actions either on a fixed set of background worker threads or on the thread that built the
 * controller, with one TaskBalancer for each side. For worker tasks, AddTask queues the work and
 * at once tries to hand the next queued action to an idle worker from the pool. Each worker raises
 * Complete when it finishes, which either pulls another action or returns the worker to the pool.
 * Main-thread work is drained in the Update callback within a per-frame millisecond budget.
 * Destroy stops accepting tasks, clears the queues and signals every worker to exit.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using Planet.Enums.Thread;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Controller
{
    public class ThreadController : IThreadController
    {
        private const ThreadPriority WorkingThreadPriority = ThreadPriority.Normal;
        private readonly Thread _mainThread;
        private readonly TaskBalancer _mainThreadTaskBalancer;
        private readonly object _lockObject = new object();

        /// <summary>
        /// Holds every worker so Destroy can stop each one; _threadPool holds the subset that is
        /// currently idle.
        /// </summary>
        private readonly ThreadProcess[] _threads;
        private readonly ConcurrentQueue<ThreadProcess> _threadPool = new ConcurrentQueue<ThreadProcess>();

        /// <summary>
        /// Times the Update loop against MillisecondsPerFrame and is reset at the end of each
        /// Update.
        /// </summary>
        private readonly Stopwatch _timeout = new Stopwatch();
        private readonly TaskBalancer _workerThreadsTaskBalancer;

        /// <summary>
        /// Once set, AddTask and AddTaskToMainThread drop new work without notice.
        /// </summary>
        private bool _isTerminated;

        /// <summary>
        /// The main-thread budget per Update call; it is checked between tasks, so one long task
        /// can exceed it.
        /// </summary>
        public long MillisecondsPerFrame = 25;

        public ThreadController(IUnityEventService eventService)
        {
            eventService.Update += EventServiceOnUpdate;
            // IsMainThread compares against the thread that runs this constructor.
            _mainThread = Thread.CurrentThread;
            var threadsCount = UnityEngine.MathU.Max(1, UnityEngine.SystemInfo.processorCount - 2);
            _threads = new ThreadProcess[threadsCount];
            for (var i = 0; i < _threads.Length; i++)
            {
                _threads[i] = new ThreadProcess(WorkingThreadPriority, true);
                // Completion pulls the next worker task, so a worker only receives work when
                // AddTask or a finishing worker dispatches it.
                _threads[i].Complete += StartTask;
                _threadPool.Enqueue(_threads[i]);
            }
            // Two MainThread queues: index 0 holds ordinary tasks and index 1 holds EnemyActivity
            // tasks, drained alternately one task each per round.
            _mainThreadTaskBalancer = new TaskBalancer(Priority.MainThread, Priority.MainThread);
            // AddTask indexes these three weighted queues with (int)priority, clamped into range.
            _workerThreadsTaskBalancer = new TaskBalancer(Priority.Highest, Priority.High, Priority.Normal);
        }

        public bool IsMainThread => Thread.CurrentThread == _mainThread;

        public int TasksCount => _workerThreadsTaskBalancer.TaskCount;

        public int WorkerThreads => _threads.Length;

        public void AddTask(Action task, Priority priority = Priority.Normal, TaskType type = TaskType.Default,
            bool immediate = false)
        {
            if (_isTerminated)
            {
                return;
            }
            var inputNode = new InputTask
            {
                Task = task,
                Type = type
            };
            if (priority == Priority.MainThread)
            {
                if (immediate)
                {
                    // Immediate main-thread work requested on the main thread runs inline, so an
                    // exception reaches the caller instead of the Update logger.
                    if (IsMainThread)
                    {
                        task();
                    }
                    else
                    {
                        _mainThreadTaskBalancer.AddImmediateTask(inputNode);
                    }
                }
                else
                {
                    // EnemyActivity tasks get their own queue, so they alternate with other
                    // main-thread work instead of waiting behind it.
                    var taskPriority = type == TaskType.EnemyActivity ? 1 : 0;
                    _mainThreadTaskBalancer.AddTask(inputNode, taskPriority);
                }
            }
            else
            {
                if (immediate)
                {
                    _workerThreadsTaskBalancer.AddImmediateTask(inputNode);
                }
                else
                {
                    _workerThreadsTaskBalancer.AddTask(inputNode, (int) priority);
                }
                // Null tells StartTask to borrow an idle worker; if none is free, the task waits
                // until a running worker completes.
                StartTask(null);
            }
        }

        public void AddTaskToMainThread(Action task, bool immediate = false, TaskType taskType = TaskType.Default)
        {
            if (_isTerminated)
            {
                return;
            }

            // On the main thread the task runs at once whatever immediate says, bypassing the
            // queues and the frame budget.
            if (IsMainThread)
            {
                task();
                return;
            }
            var inputNode = new InputTask
            {
                Task = task,
                Type = taskType
            };
            if (immediate)
            {
                _mainThreadTaskBalancer.AddImmediateTask(inputNode);
            }
            else
            {
                var priority = taskType == TaskType.EnemyActivity ? 1 : 0;
                _mainThreadTaskBalancer.AddTask(inputNode, priority);
            }
        }

        /// <summary>
        /// Neither Clear overload empties the immediate queues.
        /// </summary>
        public void Clear()
        {
            _mainThreadTaskBalancer.Clear();
            _workerThreadsTaskBalancer.Clear();
        }

        public void Clear(TaskType type)
        {
            _mainThreadTaskBalancer.Clear(type);
            _workerThreadsTaskBalancer.Clear(type);
        }

        public void Destroy()
        {
            // Set first, so tasks added during shutdown are dropped.
            _isTerminated = true;
            Clear();
            for (var i = 0; i < _threads.Length; i++)
            {
                // Unsubscribing before Stop keeps a worker that finishes its current task from
                // pulling another one.
                _threads[i].Complete -= StartTask;
                _threads[i].Stop();
            }
        }

        public int TasksCountByPriority(Priority priority)
        {
            return _workerThreadsTaskBalancer.TasksCountByPriority((int) priority);
        }

        /// <summary>
        /// priorityIndex is a raw queue index; with mainThread true, 0 counts ordinary tasks and 1
        /// counts EnemyActivity tasks.
        /// </summary>
        public int TasksCountByPriority(int priorityIndex, bool mainThread = false)
        {
            if (!mainThread)
            {
                return _workerThreadsTaskBalancer.TasksCountByPriority(priorityIndex);
            }

            return _mainThreadTaskBalancer.TasksCountByPriority(priorityIndex);
        }

        private void EventServiceOnUpdate()
        {
            // Start resumes the stopwatch, which Reset stopped and zeroed at the end of the
            // previous Update.
            _timeout.Start();
            // With a 25 ms budget and 10 ms tasks, the checks at 0, 10 and 20 ms pass and the
            // check at 30 ms fails, so three tasks run.
            while (_timeout.ElapsedMilliseconds < MillisecondsPerFrame)
            {
                var action = _mainThreadTaskBalancer.GetTask();
                if (action == null)
                {
                    break;
                }

                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // The failure is logged and skipped, so one failing task does not stop the
                    // rest of this frame's work.
                    SLogger.LogException(new Exception("ThreadProcessor task exception", e), false);
                }
            }

            _timeout.Reset();
        }

        private void StartTask(ThreadProcess thread)
        {
            // The lock serialises dispatch between AddTask callers and Complete callbacks arriving
            // from worker threads, so taking a worker, dequeuing an action and returning a worker
            // to the pool do not interleave.
            lock (_lockObject)
            {
                // thread is null when this is called from AddTask, and a worker is then taken from
                // the idle pool; a finishing worker passes itself.
                if (thread == null && !_threadPool.TryDequeue(out thread))
                {
                    return;
                }

                var action = _workerThreadsTaskBalancer.GetTask();
                if (action == null)
                {
                    // With no work left, the worker goes back to the pool until the next AddTask.
                    _threadPool.Enqueue(thread);
                    return;
                }

                // When called from a Complete callback, this runs on the worker's own thread, and
                // the Set in Run lets that worker's next WaitOne return at once.
                thread.Run(action);
            }
        }

        /// <summary>
        /// An action paired with its type flags, which Clear(TaskType) matches by bitwise AND.
        /// </summary>
        public struct InputTask
        {
            public Action Task;
            public TaskType Type;
        }

        /// <summary>
        /// One dedicated thread that sleeps on an AutoResetEvent and runs one action per signal.
        /// </summary>
        private class ThreadProcess
        {
            private readonly AutoResetEvent _inputPresent;
            private bool _isTerminated;
            private Action _task;

            public ThreadProcess(ThreadPriority priority, bool isBackground)
            {
                // Starts unsignalled, so the new thread blocks until its first Run.
                _inputPresent = new AutoResetEvent(false);
                var thread = new Thread(WorkerThread)
                {
                    Priority = priority,
                    IsBackground = isBackground
                };
                thread.Start();
            }

            public event Action<ThreadProcess> Complete;

            public void Run(Action task)
            {
                _task = task;
                _inputPresent.Set();
            }

            public void Stop()
            {
                _isTerminated = true;
                _inputPresent.Set();
            }

            private void OnComplete()
            {
                // Copying the delegate first means an unsubscribe between the check and the call
                // cannot cause a call on null.
                var handler = Complete;
                if (handler != null)
                {
                    handler(this);
                }
            }

            private void WorkerThread()
            {
                // Waits for the first Run before entering the loop.
                _inputPresent.WaitOne();
                do
                {
                    try
                    {
                        _task();
                        _task = null;
                    }
                    catch (Exception e)
                    {
                        SLogger.LogError("ThreadProcessor task exception: " + e, false);
                    }

                    // Raised after both success and failure, and this is what hands the worker
                    // back to the dispatcher.
                    OnComplete();
                    // Stop sets the flag and then signals, so a wait woken by Stop ends the loop
                    // at the condition check.
                    _inputPresent.WaitOne();
                } while (!_isTerminated);
            }
        }
    }
}
