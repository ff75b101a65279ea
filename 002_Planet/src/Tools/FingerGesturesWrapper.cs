using System;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Tools
{
    /// <summary>
    /// Turns the pointer into finger gestures every frame: the left mouse button is finger 0.
    /// A press gives FingerDown, a release FingerUp; a finger held still for a moment is
    /// stationary until it moves or lifts; moving more than DragThreshold pixels from where it
    /// went down starts a drag, with the moves as DragMove and the release as DragEnd; a quick
    /// press and release without a drag is a Tap. A single pointer never pinches.
    /// Times are the game's clock (Time.time, taken at each frame's start), as the frames see the
    /// pointer: what else runs in a frame before this update (a loaded machine, a collection) doesn't
    /// lengthen a press.
    /// </summary>
    public class FingerGesturesWrapper : IFingerGesturesWrapper
    {
        private const int MouseFinger = 0;
        private const float DragThreshold = 5f;
        private const float StationaryDelay = 0.15f;
        private const float TapMaxDuration = 0.3f;

        private bool _dragging;
        private float _downTime;
        private bool _isDown;
        private Vector2 _lastPosition;
        private Vector2 _startPosition;
        private bool _stationary;
        private float _stillSince;

        public FingerGesturesWrapper(IUnityEventService unityEventService)
        {
            unityEventService.Update += UnityEventServiceOnUpdate;
        }

        public event Action<int, Vector2, Vector2> DragBegin;
        public event Action<int, Vector2, Vector2> DragEnd;
        public event Action<int, Vector2, Vector2> DragMove;
        public event Action<int, Vector2> FingerMove;
        public event Action<int, Vector2> FingerDown;
        public event Action<int, Vector2> FingerStationaryBegin;
        public event Action<int, Vector2> FingerStationary;
        public event Action<int, Vector2> FingerStationaryEnd;
        public event Action<int, Vector2> FingerUp;
        public event Action PinchBegin;
        public event Action PinchEnd;
        public event Action<Vector2, float> PinchMove;
        public event Action<int, Vector2> Tap;

        /// <summary>
        /// The finger held down inside the rect, or -1 when none is.
        /// </summary>
        public int GetCurrentFingerIndexWithinRect(Rect joystickScreenRect)
        {
            return _isDown && joystickScreenRect.Contains(_lastPosition) ? MouseFinger : -1;
        }

        private void UnityEventServiceOnUpdate()
        {
            var pressed = Input.GetMouseButton(MouseFinger);
            var position = (Vector2) Input.mousePosition;
            var now = Time.time;

            if (pressed && !_isDown)
            {
                _isDown = true;
                _dragging = false;
                _stationary = false;
                _downTime = now;
                _stillSince = now;
                _startPosition = _lastPosition = position;
                FingerDown?.Invoke(MouseFinger, position);
                return;
            }

            if (!pressed && _isDown)
            {
                _isDown = false;
                EndStationary(position);
                if (_dragging)
                {
                    DragEnd?.Invoke(MouseFinger, position, position - _lastPosition);
                }
                else if (now - _downTime <= TapMaxDuration)
                {
                    Tap?.Invoke(MouseFinger, position);
                }

                FingerUp?.Invoke(MouseFinger, position);
                return;
            }

            if (!_isDown)
                return;

            var delta = position - _lastPosition;
            if (delta != Vector2.zero)
            {
                EndStationary(position);
                _stillSince = now;
                FingerMove?.Invoke(MouseFinger, position);
                if (!_dragging && (position - _startPosition).magnitude > DragThreshold)
                {
                    _dragging = true;
                    DragBegin?.Invoke(MouseFinger, _startPosition, position - _startPosition);
                }
                else if (_dragging)
                {
                    DragMove?.Invoke(MouseFinger, position, delta);
                }

                _lastPosition = position;
                return;
            }

            if (now - _stillSince < StationaryDelay)
                return;

            if (!_stationary)
            {
                _stationary = true;
                FingerStationaryBegin?.Invoke(MouseFinger, position);
            }

            FingerStationary?.Invoke(MouseFinger, position);
        }

        private void EndStationary(Vector2 position)
        {
            if (!_stationary)
                return;
            _stationary = false;
            FingerStationaryEnd?.Invoke(MouseFinger, position);
        }
    }
}
