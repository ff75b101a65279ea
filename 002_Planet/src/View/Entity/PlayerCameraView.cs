/*
 * Abstract base for player cameras. Init stores the camera, its container and the position and
 * rotation tweens, and marks the view ready. It also runs a camera twitch in two phases on a
 * one-shot System.Timers timer. TwitchCamera starts a 300 ms wait, and the first tick queues
 * ResetCamera on the main thread and restarts the timer. The second tick clears the private guard
 * so another twitch can begin, for a cycle of about 600 ms. Subclasses supply look, reset, ray and
 * interaction behavior.
 */
using Planet.Controller;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Enums.View;
using Planet.Model.Entity;
using Planet.Service.Tools;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Interface;
using Timer = System.Timers.Timer;

namespace Planet.View.Entity
{
    public abstract class PlayerCameraView : IPlayerCameraView, IReleasable
    {
        protected const float NearClipPlane = 0.1f;
        private readonly IThreadController _threadController;
        protected readonly IPlayer Player;
        protected readonly IToolsService ToolsService;
        /// <summary>
        /// AutoReset is false, so each Start yields a single Elapsed, which runs on a thread pool
        /// thread.
        /// </summary>
        private readonly Timer _timer = new Timer { AutoReset = false, Interval = 300d };
        /// <summary>
        /// Private guard, kept apart from the abstract IsCameraTwitched property; it stays true for
        /// the whole two-tick cycle, while the property is cleared at the first tick.
        /// </summary>
        private bool _isCameraTwitched;
        /// <summary>
        /// 0 means the first tick is pending, 1 means the second.
        /// </summary>
        private byte _twitchState;
        protected TweenPosition TweenPositionCamera;
        protected TweenRotation TweenRotationCamera;

        protected PlayerCameraView(IPlayer player, IThreadController threadController, IToolsService toolsService)
        {
            Player = player;
            _threadController = threadController;
            ToolsService = toolsService;
            _timer.Elapsed += TimerOnElapsed;
        }

        public Camera Camera { get; private set; }
        public ITransform CameraObj { get; private set; }
        public bool IsInit { get; private set; }
        public PlayerViewMode ViewMode { get; protected set; }
        public abstract float HighlightSize { get;}
        public abstract float InteractionLength { get; }
        public abstract bool IsCameraAnimated { get; set; }
        public abstract bool IsCameraTwitched { get; set; }

        public virtual void Init(Camera camera, ITransform cameraObj, TweenPosition tweenCamera, TweenRotation tweenRotationCamera, GameType gameType)
        {
            Camera = camera;
            CameraObj = cameraObj;
            TweenPositionCamera = tweenCamera;
            TweenRotationCamera = tweenRotationCamera;
            Camera.nearClipPlane = NearClipPlane;
            IsInit = true;
        }
        public virtual void SetPlayerBody(IPlayerBody playerBody)
        {
        }
        public virtual void SetThirdCameraDistance(int value)
        {
        }
        public virtual void TwitchCamera()
        {
            // Ignored during a running cycle, and before Init, since ResetCamera needs Camera.
            if (_isCameraTwitched || !IsInit) return;
            IsCameraTwitched = _isCameraTwitched = true;
            _twitchState = 0;
            _timer.Start();
        }
        public virtual void Update()
        {
        }
        public virtual IList<IReleasable> Release()
        {
            _timer.Stop();
            _timer.Elapsed -= TimerOnElapsed;
            // Returns null, so callers get no further objects to release from this view.
            return null;
        }

        private void TimerOnElapsed(object sender, System.Timers.ElapsedEventArgs elapsedEventArgs)
        {
            if (_twitchState == 0)
            {
                // Elapsed fires off the main thread, so the Unity transform change is queued to
                // the main thread rather than done here.
                _threadController.AddTaskToMainThread(ResetCamera, true, TaskType.Default);
                _twitchState = 1;
                _timer.Start();
            }
            else
                _isCameraTwitched = false;
        }
        protected void ResetCamera()
        {
            IsCameraTwitched = false;
            // Undoes any twitch rotation by restoring the identity local rotation.
            Camera.transform.localRotation = Quaternion.identity;
        }
        public abstract bool CanInteract(Vector3 position);
        public abstract Ray GetRayFromHead(Vector3 position);
        public abstract void Look(Vector3 rotation);
        public abstract void Reset();
    }
}
