/*
 * Turns touch gestures reported by FingerGesturesWrapper into game input events: camera look,
 * select, dig, build, drag and pinch. Subscribe attaches the private handlers to the wrapper, and
 * Unsubscribe detaches them. Most handlers first filter the touch through CanAction, which checks
 * the enabled flag, the ignored joystick finger and the dead-area rectangles. They then update
 * shared flags such as _isDigging, _isSelecting and _isBuilding before raising the public events.
 * Timing between gestures relies on Time.time and on actions scheduled through the delayed start
 * launcher, so a tap's Build and a lifted finger's cleanup run later than the gesture itself.
 * StartController and StopController toggle Enabled, and Release drops all subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller;
using Planet.Service.UserInput;
using Planet.Tools;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Planet.Service
{
    public class FingerInputService : IFingerInputService, Zenjector.Interface.IReleasable
    {
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        /// <summary>
        /// Rectangles of on-screen controls; a touch inside any of them is rejected by CanAction.
        /// SetControlsDeadAreas replaces the whole list.
        /// </summary>
        private readonly List<Rect> _controlsRects = new List<Rect>();
        /// <summary>
        /// General dead areas, filled by SetDeadAreas from every rectangle after the first.
        /// </summary>
        private readonly List<Rect> _rects = new List<Rect>();
        /// <summary>
        /// First rectangle passed to SetDeadAreas; it blocks touches only while _checkChatRect is
        /// true.
        /// </summary>
        private Rect _chatRect;
        private bool _checkChatRect = true;
        private bool _digBeforeDragMove;
        /// <summary>
        /// Finger whose stationary pause can select and dig; -1 means no such finger.
        /// </summary>
        private int _digFinger = -1;
        /// <summary>
        /// Finger whose drag rotates the view; -1 means none.
        /// </summary>
        private int _dragLookFinger = -1;
        /// <summary>
        /// Set when a drag starts before any dig, so stationary pauses still select but no longer
        /// dig until DragEnd clears it.
        /// </summary>
        private bool _dontDig;
        /// <summary>
        /// int.MinValue means no finger is ignored; any other value is a finger index whose touches
        /// CanAction rejects until that finger lifts.
        /// </summary>
        private int _ignoreFingerIndex = int.MinValue;
        private bool _isBuilding;
        private bool _isDigging;
        private bool _isDragMoving;
        private bool _isNewBlockSelected;
        private bool _isSelecting;
        private bool _isUsing;
        /// <summary>
        /// Accumulated view angles with yaw in x and pitch in y, the reverse of the order Look
        /// receives them.
        /// </summary>
        private Vector2 _rotationAngle = Vector2.zero;
        private float _timeDigStart;
        private float _timeDragEnd;
        public IFingerGesturesWrapper FingerGesturesWrapper { get; set; }

        public FingerInputService(
            IDelayedStartLauncher delayedStartLauncher,
            IFingerGesturesWrapper fingerGesturesWrapper)
        {
            FingerGesturesWrapper = fingerGesturesWrapper;
            _delayedStartLauncher = delayedStartLauncher;
        }

        /// <summary>
        /// Seconds the dig finger must stay stationary, measured from _timeDigStart, before
        /// DigStart is raised.
        /// </summary>
        private const float DigTimeDelay = 0.05f;

        public bool Enabled { get; set; }

        public event Action<Vector2> Build;
        public event Action<Vector2, DigEventArgs> Dig;
        public event Action<Vector2> DigStart;
        public event Action DigStop;
        public event Action<Vector2> DragBegin;
        public event Action<Vector2> DragEnd;
        public event Action<Vector2> DragMove;
        public event Action<Vector3> Look;
        public event Action PinchBegin;
        public event Action PinchEnd;
        public event Action<Vector2, float> PinchMove;
        public event Action<bool, Vector2> Select;

        /// <summary>
        /// Restarts the dig timer from the given time, clears the select, dig and new-block state,
        /// and raises DragBegin with a zero position.
        /// </summary>
        public void FinishDig(float elapsedTime)
        {
            _timeDigStart = elapsedTime;
            _isSelecting = false;
            _isDigging = false;
            _isNewBlockSelected = false;
            OnDragBegin(Vector2.zero);
        }

        public void InitializeRotationAngle(Vector2 angle)
        {
            // Swaps the components so that x holds yaw and y holds pitch. A pitch above 89 is
            // shifted down by 360, so 350 becomes -10, to fit the -89 to 89 clamp that drags
            // apply.
            _rotationAngle = new Vector2(angle.y, angle.x);

            if (_rotationAngle.y > 89)
            {
                _rotationAngle.y -= 360;
            }
        }

        public void SetChatDeadAreaEnabled(bool state)
        {
            _checkChatRect = state;
        }

        public void SetControlsDeadAreas(IEnumerable<Rect> rects)
        {
            _controlsRects.Clear();
            // ToArray takes a snapshot, so later changes to the source sequence do not affect the
            // stored areas.
            _controlsRects.AddRange(rects.ToArray());
        }

        public void SetDeadAreas(List<Rect> rects)
        {
            // The first rectangle becomes the chat area and the rest become general dead areas; an
            // empty list makes the indexer throw ArgumentOutOfRangeException.
            _chatRect = rects[0];
            _rects.Clear();
            for (var i = 1; i < rects.Count; i++)
            {
                _rects.Add(rects[i]);
            }
        }

        public void SetIsNewBlockSelected(bool isNewBlock)
        {
            _isNewBlockSelected = isNewBlock;
            // Outside using mode, choosing a new block restarts the dig timer and clears digging,
            // so a held finger must wait DigTimeDelay again before the next DigStart.
            if (_isNewBlockSelected && !_isUsing)
            {
                _timeDigStart = Time.time;
                _isDigging = false;
            }
        }

        public void SetIgnoreFingerIndex(Rect joystickScreenRect)
        {
            // Only the first call takes effect. The stored finger stays ignored until FingerUp
            // reports it lifted, after which another call can capture a new finger.
            if (_ignoreFingerIndex == int.MinValue)
            {
                _ignoreFingerIndex = FingerGesturesWrapper.GetCurrentFingerIndexWithinRect(joystickScreenRect);
            }
        }

        public void SetUsingMode(bool isUsing)
        {
            _isUsing = isUsing;
        }

        public void StartController()
        {
            // Pending launcher actions are stopped first. Enabled is then set through the launcher
            // with a delay of 50, so gestures stay ignored until that action runs.
            _delayedStartLauncher.StopAll();
            _delayedStartLauncher.PerformAction(() => { Enabled = true; }, 50);
        }

        public void StopController()
        {
            _delayedStartLauncher.StopAll();
            // Input is disabled at once, while the dig and select flags are cleared only later
            // through the launcher. DigStop is raised immediately, whether or not a dig was
            // active.
            Enabled = false;
            _delayedStartLauncher.PerformAction(() =>
            {
                _isDigging = false;
                _isSelecting = false;
            }, 50);
            OnDigStop();
        }

        /// <summary>
        /// Each call attaches every handler again, so calling it twice without Unsubscribe delivers
        /// each gesture twice. It also clears the new-block flag.
        /// </summary>
        public void Subscribe()
        {
            FingerGesturesWrapper.DragMove += FingerGesturesWrapperOnDragMove;
            FingerGesturesWrapper.DragBegin += FingerGesturesWrapperOnDragBegin;
            FingerGesturesWrapper.DragEnd += FingerGesturesWrapperOnDragEnd;
            FingerGesturesWrapper.FingerStationaryBegin += FingerGesturesWrapperOnFingerStationaryBegin;
            FingerGesturesWrapper.FingerStationary += FingerGesturesWrapperOnFingerStationary;
            FingerGesturesWrapper.FingerStationaryEnd += FingerGesturesWrapperOnFingerStationaryEnd;
            FingerGesturesWrapper.PinchMove += FingerGesturesWrapperOnPinchMove;
            FingerGesturesWrapper.PinchBegin += FingerGesturesWrapperOnPinchBegin;
            FingerGesturesWrapper.PinchEnd += FingerGesturesWrapperOnPinchEnd;
            FingerGesturesWrapper.FingerUp += FingerGesturesWrapperOnFingerUp;
            FingerGesturesWrapper.Tap += FingerGesturesWrapperOnTap;
            _isNewBlockSelected = false;
        }

        public void Unsubscribe()
        {
            FingerGesturesWrapper.DragMove -= FingerGesturesWrapperOnDragMove;
            FingerGesturesWrapper.DragBegin -= FingerGesturesWrapperOnDragBegin;
            FingerGesturesWrapper.DragEnd -= FingerGesturesWrapperOnDragEnd;
            FingerGesturesWrapper.FingerStationaryBegin -= FingerGesturesWrapperOnFingerStationaryBegin;
            FingerGesturesWrapper.FingerStationary -= FingerGesturesWrapperOnFingerStationary;
            FingerGesturesWrapper.FingerStationaryEnd -= FingerGesturesWrapperOnFingerStationaryEnd;
            FingerGesturesWrapper.PinchMove -= FingerGesturesWrapperOnPinchMove;
            FingerGesturesWrapper.PinchBegin -= FingerGesturesWrapperOnPinchBegin;
            FingerGesturesWrapper.PinchEnd -= FingerGesturesWrapperOnPinchEnd;
            FingerGesturesWrapper.FingerUp -= FingerGesturesWrapperOnFingerUp;
            FingerGesturesWrapper.Tap -= FingerGesturesWrapperOnTap;
        }

        public IList<Zenjector.Interface.IReleasable> Release()
        {
            // Clears every public event, so no subscriber stays referenced, and stops pending
            // launcher actions; the wrapper handlers stay attached until Unsubscribe.
            PinchBegin = null;
            PinchEnd = null;
            PinchMove = null;
            Build = null;
            Dig = null;
            DigStart = null;
            DigStop = null;
            DragBegin = null;
            DragEnd = null;
            DragMove = null;
            Look = null;
            Select = null;
            _delayedStartLauncher.StopAll();
            return null;
        }

        private void FingerGesturesWrapperOnDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 delta)
        {
            if (!Enabled)
            {
                return;
            }

            if (!CanAction(fingerIndex, fingerPos))
            {
                return;
            }

            // A drag that starts before a dig has begun sets _dontDig, so this finger only looks
            // around until DragEnd resets the flag.
            if(!_isDigging)
            {
                _dontDig = true;
            }

            _dragLookFinger = fingerIndex;
        }

        private void FingerGesturesWrapperOnDragEnd(int fingerIndex, Vector2 position, Vector2 delta)
        {
            if (!Enabled)
            {
                return;
            }

            // Only the look finger is released, but DragEnd is raised and the dig and new-block
            // flags are reset for any finger. _timeDragEnd lets Tap drop a tap that arrives right
            // after a drag.
            if (_dragLookFinger == fingerIndex)
            {
                _dragLookFinger = -1;
            }
            _timeDragEnd = Time.time;
            OnDragEnd(position);
            _isDigging = false;
            _isNewBlockSelected = false;
            _dontDig = false;
        }

        private void FingerGesturesWrapperOnDragMove(int fingerIndex, Vector2 position, Vector2 delta)
        {
            // With no Look subscriber the rotation is not accumulated at all, and DragMove is not
            // raised either.
            if (Look == null)
            {
                return;
            }

            if (!Enabled)
            {
                return;
            }

            if (fingerIndex == _dragLookFinger)
            {
                // Screen y is inverted for pitch and the delta scaled down, by 0.25 on tablets and
                // 0.2 otherwise. A phone delta of (10, 5) becomes (2, -1), adding 2 to yaw and -1
                // to pitch before pitch is clamped to -89..89.
                delta.y = -delta.y;


                delta *= DeviceInfo.IsTablet ? 0.25f : 0.2f;


                _rotationAngle += delta;
                _rotationAngle.y = Mathf.Clamp(_rotationAngle.y, -89, 89);
                // Look receives pitch first, then yaw, with zero roll.
                Look(new Vector3(_rotationAngle.y,
                    _rotationAngle.x,
                    0f));
                // While digging the view still turns, but DragMove is not raised.
                if (!_isDigging)
                {
                    OnDragMove(position);
                }
            }
        }

        private void FingerGesturesWrapperOnFingerStationary(int fingerIndex, Vector2 fingerPos)
        {
            if (!CanAction(fingerIndex, fingerPos))
            {
                return;
            }

            // Only the finger recorded at FingerStationaryBegin can select and dig.
            if (fingerIndex != _digFinger)
            {
                return;
            }

            // The first stationary frame of a selection starts the dig timer and raises Select.
            if (!_isSelecting)
            {
                _timeDigStart = Time.time;
                _isSelecting = true;
                OnSelect(true, fingerPos);
            }

            if (_dontDig)
            {
                return;
            }


            // DigStart fires once per dig after DigTimeDelay, and only when not drag-moving, when
            // a dig already started before a drag move, or in using mode. The start time is then
            // set DigTimeDelay before now: a hold starting at t=1.00 that passes this check at
            // t=1.06 leaves _timeDigStart at 1.01.
            if (!_isDigging && Time.time - _timeDigStart >= DigTimeDelay)
            {
                if (!_isDragMoving || _digBeforeDragMove|| _isUsing)
                {
                    _isDigging = true;
                    _timeDigStart = Time.time - DigTimeDelay;
                    SLogger.Log(SLogger.LogComponents.FingerGestures, () => $"OnDigStart: [Ind: {fingerIndex}|Pos: {fingerPos}]");
                    OnDigStart(fingerPos);
                    _digBeforeDragMove = true;
                }
            }
           
            // Dig is raised on every stationary frame that gets past the _dontDig check, including
            // frames before DigStart has fired.
            var eventArgs = new DigEventArgs(_timeDigStart, DigTimeDelay);
            SLogger.Log(SLogger.LogComponents.FingerGestures, () => $"OnDig: [Ind: {fingerIndex}|Pos: {fingerPos}]");
            OnDig(fingerPos, eventArgs);
        }

        private void FingerGesturesWrapperOnFingerStationaryBegin(int fingerIndex, Vector2 fingerPos)
        {
            if (!CanAction(fingerIndex, fingerPos))
            {
                return;
            }

            // Records this finger as the dig finger, replacing any earlier one, and raises Select.
            _digFinger = fingerIndex;
            OnSelect(true, fingerPos);
        }

        private void FingerGesturesWrapperOnFingerStationaryEnd(int fingerIndex, Vector2 fingerPos)
        {
            // Clears the dig finger without the Enabled or dead-area checks, so this also happens
            // while input is disabled.
            if (fingerIndex == _digFinger)
            {
                _digFinger = -1;
            }
        }

        private void FingerGesturesWrapperOnFingerUp(int fingerIndex, Vector2 vector2)
        {
            // When the ignored joystick finger lifts, the slot is freed for SetIgnoreFingerIndex.
            if (_ignoreFingerIndex == fingerIndex)
            {
                _ignoreFingerIndex = int.MinValue;
            }

            // A lift is ignored while another finger is the dig finger; with no dig finger, any
            // lift proceeds.
            if (fingerIndex != _digFinger && _digFinger != -1)
            {
                return;
            }
            // Drag flags are reset before the Enabled check, so they clear even while disabled.
            _isDragMoving = false;
            _digBeforeDragMove = false;

            if (!Enabled)
            {
                return;
            }
            _isNewBlockSelected = false;
            // Cleanup runs later through the launcher, with a delay of 300 after a tap has
            // scheduled a build and 50 otherwise.
            _delayedStartLauncher.PerformAction(ProcessFingerUp, _isBuilding ? 300 : 50);
        }

        /// <summary>
        /// Pinch gestures are forwarded without the Enabled or dead-area checks.
        /// </summary>
        private void FingerGesturesWrapperOnPinchBegin()
        {
            OnPinchBegin();
        }

        private void FingerGesturesWrapperOnPinchEnd()
        {
            OnPinchEnd();
        }

        private void FingerGesturesWrapperOnPinchMove(Vector2 position, float deltaPinch)
        {
            OnPinchMove(position, deltaPinch);
        }

        private void FingerGesturesWrapperOnTap(int fingerIndex, Vector2 fingerPos)
        {
            if (!CanAction(fingerIndex, fingerPos))
            {
                return;
            }

            if (_isDigging)
            {
                return;
            }
            // A tap within 0.01 seconds of a drag ending is dropped.
            if (Time.time - _timeDragEnd < 0.01f)
            {
                return;
            }

            OnSelect(true, fingerPos);
            // Build is raised later through the launcher with a delay of 150. _isBuilding makes
            // the next finger-up cleanup wait 300 and skip DigStop.
            _delayedStartLauncher.PerformAction(() => { OnBuild(fingerPos); }, 150);
            _isBuilding = true;
        }


        protected virtual void OnPinchBegin()
        {
            if (PinchBegin != null)
            {
                PinchBegin();
            }
        }

        protected virtual void OnPinchEnd()
        {
            if (PinchEnd != null)
            {
                PinchEnd();
            }
        }

        protected virtual void OnPinchMove(Vector2 position, float delta)
        {
            if (PinchMove != null)
            {
                PinchMove(position, delta);
            }
        }

        private bool CanAction(int fingerIndex, Vector2 fingerPos)
        {
            if (!Enabled)
            {
                return false;
            }

            // A touch is accepted only when it is not the ignored finger and lies outside every
            // dead area and control rectangle. It must also lie outside the chat rectangle, unless
            // that check is disabled.
            return fingerIndex != _ignoreFingerIndex &&
                   CheckRects(fingerPos, _rects) &&
                   CheckRects(fingerPos, _controlsRects) &&
                   (!CheckRect(fingerPos, _chatRect) || !_checkChatRect);
        }

        private static bool CheckRect(Vector2 fingerPos, Rect rect)
        {
            // The point is widened to a Vector3 with a z of zero; allowInverse set to true lets
            // rectangles with negative width or height still match.
            return rect.Contains((Vector3) fingerPos, true);
        }

        /// <summary>
        /// Returns true when the point lies in none of the rectangles, including when the list is
        /// empty.
        /// </summary>
        private bool CheckRects(Vector2 fingerPos, List<Rect> rects)
        {
            for (var i = 0; i < rects.Count; i++)
            {
                if (CheckRect(fingerPos, rects[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private void OnBuild(Vector2 fingerPosition)
        {
            if (Build != null)
                Build(fingerPosition);
        }

        private void OnDig(Vector2 fingerPosition, DigEventArgs eventArgs)
        {
            if (Dig != null)
                Dig(fingerPosition, eventArgs);
        }

        private void OnDigStart(Vector2 fingerPosition)
        {
            if (DigStart != null)
                DigStart(fingerPosition);
        }

        private void OnDigStop()
        {
            if (DigStop != null)
                DigStop();
        }

        private void OnDragBegin(Vector2 position)
        {
            if (DragBegin != null)
                DragBegin(position);
        }

        private void OnDragEnd(Vector2 position)
        {
            if (DragEnd != null)
                DragEnd(position);
        }


        private void OnDragMove(Vector2 position)
        {
            if (DragMove != null)
                DragMove(position);
        }

        private void OnSelect(bool state, Vector2 fingerPosition)
        {
            if (Select != null)
                Select(state, fingerPosition);
        }

        /// <summary>
        /// Without a pending build, raises DigStop and clears digging. In every case it then
        /// deselects with a zero position and clears the select and build flags.
        /// </summary>
        private void ProcessFingerUp()
        {
            if (!_isBuilding)
            {
                OnDigStop();
                _isDigging = false;
            }

            OnSelect(false, Vector2.zero);
            _isSelecting = false;
            _isBuilding = false;
        }
    }
}
