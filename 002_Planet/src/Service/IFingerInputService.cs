/*
 * Releasable touch input service that turns finger gestures into events. Select, pinch, drag, dig
 * and build carry screen positions, and look carries a Vector3. It can be started and stopped,
 * subscribed and unsubscribed, and enabled or disabled. It is told about screen dead areas, a chat
 * dead area and a joystick rect whose finger is ignored. It also receives new-block selection,
 * using mode, the initial rotation angle and how long digging took.
 */
using System;
using System.Collections.Generic;
using Planet.Service.UserInput;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service
{
    public interface IFingerInputService : IReleasable
    {
        event Action<bool, Vector2> Select;
        event Action<Vector2, float> PinchMove;
        event Action PinchBegin;
        event Action PinchEnd;
        event Action<Vector2> DragBegin;
        event Action<Vector2> DragEnd;
        event Action<Vector2> DragMove;
        event Action<Vector2> DigStart;
        event Action DigStop;
        event Action<Vector2, DigEventArgs> Dig;

        event Action<Vector2> Build;

        event Action<Vector3> Look;
        bool Enabled { get; set; }

        void FinishDig (float elapsedTime);

        void InitializeRotationAngle (Vector2 angle);

        void SetChatDeadAreaEnabled (bool state);

        void SetControlsDeadAreas (IEnumerable<Rect> rects);
        void SetDeadAreas (List<Rect> rects);
        void SetIsNewBlockSelected(bool isNewBlock);
        void SetIgnoreFingerIndex (Rect joystickScreenRect);

        void SetUsingMode (bool isUsing);

        void StartController ();

        void StopController ();

        void Subscribe ();

        void Unsubscribe ();
    }
}
