/*
 * Runs actions after a delay, either queued to the main thread or as a background task, by
 * starting one System.Timers.Timer per delayed call. A delay of zero or less skips the timer and
 * queues the action at once. StopAll halts and forgets every pending timer and raises a shared
 * flag that drops actions that have already fired. The next PerformAction clears that flag.
 */
using System;
using System.Collections.Generic;
using System.Timers;

using Planet.Enums.Thread;

namespace Planet.Controller
{
	public class DelayedStartLauncher : IDelayedStartLauncher
	{
		readonly IThreadController _threadController;

		bool _stopAll;

		readonly List<Timer> _timers = new List<Timer>();

		public DelayedStartLauncher(IThreadController threadController)
		{
			_threadController = threadController;
		}

		public void PerformAction(Action action, long milliseconds = 0, bool inMainThread = true, bool repeat = false)
		{
			_stopAll = false;

			if (milliseconds > 0)
			{
				Timer timer = new Timer(milliseconds)
				{
					AutoReset = repeat
				};

				timer.Elapsed += (sender, args) =>
				{
					// Only one-shot timers leave the list when they fire; repeating ones stay
					// until StopAll.
					if (!timer.AutoReset)
					{
						lock (_timers)
						{
							_timers.Remove(timer);
						}
					}

					// A stop requested after a timer has already fired still drops the action
					// here, and one requested while it waits for the main thread drops it there.
					if (_stopAll)
					{
						return;
					}

					if (inMainThread)
					{
						_threadController.AddTaskToMainThread(() => { if (!_stopAll) action(); }, true, TaskType.Default);
					}
					else
					{
						_threadController.AddTask(action, Priority.Normal, TaskType.Default, false);
					}
				};
				timer.Start();

				lock (_timers)
				{
					_timers.Add(timer);
				}
			}
			else
			{
				_threadController.AddTask(action, Priority.MainThread, TaskType.Default, false);
			}
		}

		public void StopAll()
		{
			_stopAll = true;

			lock (_timers)
			{
				for (int i = 0; i < _timers.Count; i++)
				{
					_timers[i].Stop();
				}

				_timers.Clear();
			}
		}
	}
}
