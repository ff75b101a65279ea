/*
 * Drives an on-screen debug panel that, in debug builds only, refreshes task-queue counts from the
 * thread controller once a second while it is shown. In a release build the constructor destroys
 * the view and leaves every field unset. Otherwise it wires a one-second timer that ShowView
 * starts and Close stops. Each timer tick arrives off the main thread and is queued back onto it
 * through the thread controller before the view is updated.
 */
using System.Timers;
using Planet.Enums.Thread;
using Planet.Tools;
using Planet.View.Game.DebugPanelView;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.DebugPanel
{
    internal class DebugPanelController : ViewController, IDebugPanelController
    {
        #region Data
        private readonly IThreadController _threadController;
        private readonly Timer _timer;
        private readonly IDebugPanelView _view;

        /// <summary>
        /// False in release builds, where the constructor left _view and _timer null, so every
        /// public method checks this first and never touches those fields there.
        /// </summary>
        private bool DebugIsEnabled
        {
            get { return DeviceInfo.IsDebugBuild && _view != null; }
        }

        #endregion

        public DebugPanelController(IDebugPanelView view, IThreadController threadController) :
            base(view)
        {
            if(!DeviceInfo.IsDebugBuild)
            {
                ((ITestableComponent)view).Obj.Destroy();
                return;
            }

            _view = view;
            _threadController = threadController;
            // The interval is in milliseconds, so 1000 gives one refresh per second; the timer
            // stays stopped until ShowView.
            _timer = new Timer(1000);
            _timer.Elapsed += TimerOnElapsed;
        }

        public void SetAnchor(Transform transform)
        {
            if(!DebugIsEnabled)
            {
                return;
            }

            _view.SetAnchor(transform);
        }

        public override void Close(bool forcibly = false)
        {
            if(!DebugIsEnabled)
            {
                return;
            }
            _timer.Stop();
            base.Close(forcibly);
        }

        public override void ShowView()
        {
            if(!DebugIsEnabled)
            {
                return;
            }
            _timer.Start();
            base.ShowView();
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the view update is
            // queued as a main-thread task instead of running here.
            _threadController.AddTaskToMainThread(
                () =>
                {
                    _view.Update(_threadController.TasksCount,
                                 _threadController.TasksCountByPriority(0, true),
                                 _threadController.TasksCountByPriority(1, true),
                                 _threadController.TasksCountByPriority(Priority.Highest),
                                 _threadController.TasksCountByPriority(Priority.High),
                                 _threadController.TasksCountByPriority(Priority.Normal));
                });
        }
    }
}
