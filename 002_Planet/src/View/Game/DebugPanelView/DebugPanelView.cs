/*
 * Debug-build overlay that shows an averaged FPS and a task-count line; a double click hides or
 * shows it. On non-debug builds the constructor destroys the object and returns before any setup.
 * Each Update event adds an instantaneous frame rate to a running sum. When at least one second of
 * Time.time has passed, the average is passed to the virtual ShowFPS, which also resets the sums,
 * so an override must call the base. The hidden state is stored in PlayerPrefs under DEBUG_INFO
 * and restored at construction.
 */
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.DebugPanelView
{
    internal class DebugPanelView : View,
        IDebugPanelView
    {
        [Specify("Background")]
        private UISprite _backgroundSprite;

        [Specify("ColliderWidget")]
        private UIWidget _colliderWidget;

        [Specify("FPSLabel")]
        private UILabel _fpsLabel;

        [Specify("PoolsLabel")]
        private UILabel _poolsLabel;

        [Specify("ThreadsLabel")]
        private UILabel _threadsLabel;

        private readonly Color _transparentColor = new Color(0, 0, 0, 0);

        private readonly Color _initialBackgroundColor;

        private readonly Color _initialLabelColor;

        private bool _enabled = true;

        private float _lastTime;

        private float _accum;

        private float _fps;

        private int _frames;


        public DebugPanelView(
            [Resource("Prefabs/View/Game/DebugPanel", ScenePath = "UIRoot/Game/Toolbox")] TestableGameObject obj,
            IUnityEventService eventService,
            ILocalizationService localizationService) : base(obj, localizationService)
        {
            // Returning early means the Update handler is never attached, so no FPS sampling
            // happens on release builds.
            if (!DeviceInfo.IsDebugBuild)
            {
                Obj.Destroy();
                return;
            }
            _poolsLabel.gameObject.SetActive(false);
            UIEventListener.Get(_colliderWidget.gameObject).onDoubleClick += a => BackgroundOnDoubleClick();
            // The original colours are captured before SetEnabled can make them transparent, so
            // that re-enabling restores them.
            _initialBackgroundColor = _backgroundSprite.color;
            _initialLabelColor = _fpsLabel.color;
            // A missing key reads as 1, so the panel starts visible.
            if(PlayerPrefs.GetInt("DEBUG_INFO", 1) == 0)
            {
                SetEnabled(false);
            }
            eventService.Update += EventServiceOnUpdate;
        }

        public void SetAnchor(Transform transform)
        {
            _backgroundSprite.SetUnifiedAnchor(transform, new[] {0, 0, 0, 30}, NGUIExtensions.AnchorRelative.LeftRightTop);
        }

        public void Update(
            int tasksCount,
            int main,
            int mainMove,
            int highest,
            int high,
            int normal)
        {
            _threadsLabel.text = 
                string.Format(
                "Tasks: {0}, {1}, {2}, {3}, {4}, {5}",
                tasksCount,
                main,
                mainMove,
                highest,
                high,
                normal);
        }

        public override void OnDestroy()
        {
            OnDestroyed();
        }

        private void EventServiceOnUpdate()
        {
            if (!IsShown || !_enabled) return;
            // timeScale/deltaTime gives a per-frame rate; for example, timeScale 1 and deltaTime
            // 0.02 add 50. _fps holds the mean of all samples since the last display.
            _accum += Time.timeScale/Time.deltaTime;
            _frames++;
            _fps = _accum/_frames;
            // Displays only after one second of Time.time has passed since the last display;
            // samples keep accumulating in between.
            if (Time.time - _lastTime < 1) return;
            _lastTime = Time.time;
            ShowFPS(_fps);
        }

        protected virtual void ShowFPS(float fps)
        {
            // Colours by the _fps field, which equals the argument when called from the Update
            // handler: below 10 is red, below 29.9 is yellow, and anything else is white.
            _fpsLabel.color = (_fps < 10 ? Color.red : (_fps < 29.9 ? Color.yellow : Color.white));
            _fpsLabel.text = string.Format("FPS: {0:F1}", _fps);
            // Clearing the sums starts a fresh average for the next second.
            _accum = 0;
            _frames = 0;
        }

        private void BackgroundOnDoubleClick()
        {
            SetEnabled(!_enabled);
            PlayerPrefs.SetInt("DEBUG_INFO", _enabled ? 1 : 0);
        }

        /// <summary>
        /// Hiding makes the background and labels transparent instead of deactivating them. The
        /// collider widget is left untouched, so a later double click can still switch the panel
        /// back on. While disabled, the Update handler returns early and no FPS is sampled.
        /// </summary>
        private void SetEnabled(bool enable)
        {
            _enabled = enable;
            _backgroundSprite.color = _enabled ? _initialBackgroundColor : _transparentColor;
            _fpsLabel.color = _enabled ? _initialLabelColor : _transparentColor;
            _poolsLabel.color = _enabled ? _initialLabelColor : _transparentColor;
            _threadsLabel.color = _enabled ? _initialLabelColor : _transparentColor;
        }
    }
}
