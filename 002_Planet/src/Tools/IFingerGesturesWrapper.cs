/*
 * Wraps finger gestures as events. Drag, move, down, stationary, up and tap events lead with an
 * int finger index, while pinch events carry none. GetCurrentFingerIndexWithinRect returns an int
 * of the same kind for a screen rectangle.
 */
using System;
using UnityEngine;
using Zenjector.Attributes;

namespace Planet.Tools
{
    [Wrappable]
    public interface IFingerGesturesWrapper
    {
        event Action<int, Vector2, Vector2> DragBegin;

        event Action<int, Vector2, Vector2> DragEnd;

        event Action<int, Vector2, Vector2> DragMove;

        event Action<int, Vector2> FingerMove;

        event Action<int, Vector2> FingerDown;

        event Action<int, Vector2> FingerStationaryBegin;

        event Action<int, Vector2> FingerStationary;

        event Action<int, Vector2> FingerStationaryEnd;

        event Action<int, Vector2> FingerUp;

        event Action PinchBegin;

        event Action PinchEnd;

        event Action<Vector2, float> PinchMove;

        event Action<int, Vector2> Tap;

        int GetCurrentFingerIndexWithinRect(Rect joystickScreenRect);
    }
}
